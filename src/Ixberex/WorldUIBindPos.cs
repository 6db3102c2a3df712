using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Base of the UI pieces that stand at a place of the game world (pop-ups over the board).
    /// </summary>
    public class WorldUIBindPos : MonoBehaviour
    {
    }
}
