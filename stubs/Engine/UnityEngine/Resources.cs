// Stand-in for UnityEngine's Resources (the Unity engine is not here). Paths resolve to files
// under the resources root as ResourceFiles describes; loaded assets are cached and are not in
// the scene. A Sprite or Texture2D that has no file is a blank one named like the last segment.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string basePath = Path.Combine(ResourceFiles.Root, path);
            string assetName = ResourceFiles.LastSegment(path);
            Object asset = Cached(basePath, () => ResourceFiles.Read(basePath, assetName));
            if (asset != null)
            {
                if (systemTypeInstance.IsInstanceOfType(asset))
                {
                    return asset;
                }
                if (asset is GameObject go && typeof(Component).IsAssignableFrom(systemTypeInstance))
                {
                    return go.GetComponent(systemTypeInstance);
                }
                if (asset is Texture2D tex && systemTypeInstance == typeof(Sprite))
                {
                    return Cached(basePath + "|sprite", () => SpriteOf(tex, assetName));
                }
                return null;
            }
            if (systemTypeInstance == typeof(Sprite))
            {
                return Cached(basePath + "|sprite", () => Sprite.Blank(assetName));
            }
            if (systemTypeInstance == typeof(Texture2D) || systemTypeInstance == typeof(Texture))
            {
                return Cached(basePath + "|texture", () => Sprite.Blank(assetName).texture);
            }
            return null;
        }

        private static Sprite SpriteOf(Texture2D tex, string assetName)
        {
            Sprite s = Sprite.Create(tex, new Rect(0f, 0f, tex.width, tex.height), new Vector2(0.5f, 0.5f));
            s.name = assetName;
            return s;
        }

        // Missing assets are not remembered, so a file added later is found.
        private static Object Cached(string key, Func<Object> load)
        {
            if (s_Cache.TryGetValue(key, out Object hit) && hit)
            {
                return hit;
            }
            Object loaded = load();
            if (loaded != null)
            {
                s_Cache[key] = loaded;
            }
            return loaded;
        }
    }
}
