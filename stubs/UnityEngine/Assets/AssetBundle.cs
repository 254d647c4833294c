// Stand-in of Unity's engine: AssetBundle, read from a bundle folder "<Name>.AssetBundle/" (see the
// content formats): mainAsset.json is the main asset, <asset>.bytes/.txt a TextAsset, <asset>.prefab a
// prefab, <asset>.texture a Texture2D, <asset>.audio an AudioClip; or a picture bundle listed by name (AssetFiles).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public sealed class AssetBundle : Object
    {
        private readonly string m_Folder;
        private readonly Dictionary<string, Object> m_Loaded = new Dictionary<string, Object>();
        private Object m_MainAsset;
        private bool m_Unloaded;

        internal AssetBundle(string folder)
        {
            m_Folder = folder;
            name = Path.GetFileNameWithoutExtension(folder.TrimEnd('/', '\\'));
        }

        internal static AssetBundle OpenFolder(string folder)
        {
            return Directory.Exists(folder) || AssetFiles.IsListedTexture(folder) ? new AssetBundle(folder) : null;
        }

        public Object mainAsset
        {
            get
            {
                if (m_Unloaded)
                    return null;
                if (m_MainAsset == null)
                {
                    string path = Path.Combine(m_Folder, "mainAsset.json");
                    if (File.Exists(path))
                        m_MainAsset = AssetFiles.ReadMainAsset(path, name);
                }
                return m_MainAsset;
            }
        }

        public Object Load(string name, Type type)
        {
            if (m_Unloaded || name == null)
                return null;
            Object asset;
            if (!m_Loaded.TryGetValue(name, out asset) || IsNull(asset))
            {
                asset = AssetFiles.LoadFromFolder(m_Folder, name);
                if (IsNull(asset))
                    return null;
                m_Loaded[name] = asset;
            }
            return type == null || type.IsInstanceOfType(asset) ? asset : null;
        }

        public AssetBundleRequest LoadAsync(string name, Type type)
        {
            return new AssetBundleRequest(Load(name, type));
        }

        /// <summary>Drops the bundle; with true the assets loaded from it are destroyed too.</summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
            {
                foreach (Object o in m_Loaded.Values)
                    Lifecycle.DestroyNow(o);
                if (!IsNull(m_MainAsset))
                    Lifecycle.DestroyNow(m_MainAsset);
            }
            m_Loaded.Clear();
            m_MainAsset = null;
            m_Unloaded = true;
        }

        /// <summary>
        /// Bytes of a real Unity bundle can't be read here (bundles are folders), so the request carries
        /// no bundle and the error is logged.
        /// </summary>
        public static AssetBundleCreateRequest CreateFromMemory(byte[] binary)
        {
            Debug.LogError("AssetBundle.CreateFromMemory: bundles are folders here, bytes can't be opened");
            return new AssetBundleCreateRequest(null);
        }
    }
}
