// Stand-in of Unity's engine: reading the asset files of a bundle folder or of the resources folder
// (TextAsset, blank Texture2D and AudioClip, the main asset ScriptableObject from JSON), and the picture
// bundles listed by name in "BlankTextures.txt" beside the bundle folders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    internal static class AssetFiles
    {
        private static readonly string[] s_Extensions = { ".prefab", ".bytes", ".txt", ".json", ".texture", ".audio" };
        private const string BlankList = "BlankTextures.txt";
        private static readonly Dictionary<string, HashSet<string>> s_BlankNames = new Dictionary<string, HashSet<string>>();

        /// <summary>
        /// True for a bundle "dir/Name.AssetBundle" that has no folder but whose Name is a line of dir/BlankTextures.txt:
        /// such a bundle holds only the blank Texture2D Name (art listed by name rather than a folder each).
        /// </summary>
        internal static bool IsListedTexture(string folder)
        {
            if (string.IsNullOrEmpty(folder) || Directory.Exists(folder))
                return false;
            folder = folder.TrimEnd('/', '\\');
            if (!folder.EndsWith(".AssetBundle", StringComparison.OrdinalIgnoreCase))
                return false;
            string dir = Path.GetDirectoryName(folder) ?? string.Empty;
            HashSet<string> names;
            if (!s_BlankNames.TryGetValue(dir, out names))
            {
                string list = Path.Combine(dir, BlankList);
                names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                if (File.Exists(list))
                    foreach (string line in File.ReadAllLines(list))
                        if (line.Trim().Length > 0)
                            names.Add(line.Trim());
                s_BlankNames[dir] = names;
            }
            return names.Contains(Path.GetFileNameWithoutExtension(folder));
        }

        /// <summary>The asset named name in folder, or null.</summary>
        internal static Object LoadFromFolder(string folder, string name)
        {
            if (IsListedTexture(folder))
            {
                string listed = Path.GetFileNameWithoutExtension(folder.TrimEnd('/', '\\'));
                return string.Equals(listed, name, StringComparison.OrdinalIgnoreCase) ? Blank(name, 2, 2) : null;
            }
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
                return null;
            string path = FindFile(folder, name);
            if (path == null)
                return null;
            string ext = Path.GetExtension(path).ToLowerInvariant();
            switch (ext)
            {
                case ".prefab":
                    return PrefabReader.Read(path, name);
                case ".texture":
                    return ReadTexture(path, name);
                case ".audio":
                    // Only the clip's name is set. A clip loaded from a Unity bundle carries its
                    // audio data.
                    AudioClip clip = new AudioClip();
                    clip.name = name;
                    return clip;
                default:
                    return new TextAsset(name, File.ReadAllBytes(path));
            }
        }

        private static string FindFile(string folder, string name)
        {
            foreach (string ext in s_Extensions)
            {
                string path = Path.Combine(folder, name + ext);
                if (File.Exists(path) && !(ext == ".json" && name == "mainAsset"))
                    return path;
            }
            // Unity's asset names are not case sensitive.
            foreach (string path in Directory.GetFiles(folder))
            {
                string ext = Path.GetExtension(path).ToLowerInvariant();
                if (Array.IndexOf(s_Extensions, ext) >= 0 && string.Equals(Path.GetFileNameWithoutExtension(path), name, StringComparison.OrdinalIgnoreCase))
                    return path;
            }
            return null;
        }

        /// <summary>A blank texture; an optional first line "W H" gives its size, else 2 x 2.</summary>
        private static Texture2D ReadTexture(string path, string name)
        {
            int w = 2;
            int h = 2;
            string[] lines = File.ReadAllLines(path);
            if (lines.Length > 0)
            {
                string[] parts = lines[0].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                int pw, ph;
                if (parts.Length >= 2 && int.TryParse(parts[0], out pw) && int.TryParse(parts[1], out ph))
                {
                    w = pw;
                    h = ph;
                }
            }
            return Blank(name, w, h);
        }

        private static Texture2D Blank(string name, int w, int h)
        {
            // No image data is read. At most a size comes from the file, whereas a texture from a
            // Unity bundle carries its pixels.
            Texture2D tex = new Texture2D(w, h);
            tex.name = name;
            return tex;
        }

        /// <summary>mainAsset.json: {"type": "class", "fields": {...}}, a ScriptableObject filled through its public fields.</summary>
        internal static Object ReadMainAsset(string path, string name)
        {
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path)))
                {
                    JsonElement root = doc.RootElement;
                    string typeName = root.GetProperty("type").GetString();
                    Type type = TypeNames.Find(typeName);
                    if (type == null || !typeof(ScriptableObject).IsAssignableFrom(type))
                    {
                        Debug.LogError("Main asset " + path + ": no ScriptableObject class " + typeName);
                        return null;
                    }
                    ScriptableObject asset = ScriptableObject.CreateInstance(type);
                    asset.name = name;
                    JsonElement fields;
                    if (root.TryGetProperty("fields", out fields))
                    {
                        JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
                        foreach (JsonProperty p in fields.EnumerateObject())
                        {
                            // Only public instance fields are filled. Unity's serializer also
                            // fills private fields marked SerializeField; this reader reports
                            // those as missing and skips them.
                            FieldInfo f = type.GetField(p.Name, BindingFlags.Instance | BindingFlags.Public);
                            if (f == null)
                            {
                                Debug.LogWarning("Main asset " + path + ": " + type.Name + " has no public field " + p.Name);
                                continue;
                            }
                            f.SetValue(asset, p.Value.Deserialize(f.FieldType, options));
                        }
                    }
                    return asset;
                }
            }
            catch (Exception e)
            {
                Debug.LogError("Main asset " + path + " can't be read: " + e.Message);
                return null;
            }
        }
    }
}
