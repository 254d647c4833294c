// Stand-in of Unity's engine: Resources, read from the resources folder set by FrameLoop.Configure
// (<folder>/<path>.<ext>, the same asset files as in a bundle folder).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        internal static string s_Folder = "Resources";
        private static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (string.IsNullOrEmpty(path))
                return null;
            Object asset;
            if (!s_Loaded.TryGetValue(path, out asset) || Object.IsNull(asset))
            {
                string full = Path.Combine(s_Folder, path);
                asset = AssetFiles.LoadFromFolder(Path.GetDirectoryName(full), Path.GetFileName(full));
                if (Object.IsNull(asset))
                    return null;
                s_Loaded[path] = asset;
            }
            return systemTypeInstance == null || systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }

        // Nothing is held beyond what the game references.
        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation();
        }
    }
}
