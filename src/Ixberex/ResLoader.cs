using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Sprite lookup by atlas and sprite name. The art is not shipped: the answer is the blank
    /// placeholder sprite named after the sprite.
    /// </summary>
    public class ResLoader
    {
        public Sprite FindSprite(string atlasName, string spriteName)
        {
            if (string.IsNullOrEmpty(spriteName))
            {
                return null;
            }
            return Resources.Load<Sprite>(string.IsNullOrEmpty(atlasName) ? spriteName : atlasName + "/" + spriteName);
        }
    }
}
