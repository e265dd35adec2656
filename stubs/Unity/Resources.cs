/*
 * Stand-in for the Unity engine's assets: Resources.Load reads src/Assets/Resources (a .prefab
 * placeholder file as a GameObject, any other file as a TextAsset); an AssetBundle is a folder under
 * src/Assets/StreamingAssets/<platform>/<name>. Art that is not shipped (sprites, textures,
 * materials, sounds) loads as a blank placeholder of its type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly byte[] _bytes;

        public TextAsset() : this("")
        {
        }

        public TextAsset(string text)
        {
            _bytes = System.Text.Encoding.UTF8.GetBytes(text);
        }

        internal TextAsset(byte[] bytes)
        {
            _bytes = bytes;
        }

        public string text
        {
            get { return System.Text.Encoding.UTF8.GetString(_bytes).TrimStart('\uFEFF'); }
        }

        public byte[] bytes
        {
            get { return _bytes; }
        }

        public override string ToString()
        {
            return text;
        }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, GameObject> _prefabs = new Dictionary<string, GameObject>();
        private static readonly Dictionary<string, Object> _assets = new Dictionary<string, Object>();

        public static string Folder
        {
            get { return Path.Combine(Application.dataPath, "Resources"); }
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type type)
        {
            return Assets.Load(Folder, path, type, _prefabs, _assets);
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // Frees nothing, unlike Unity, and reports itself done at once.
            return new AsyncOperation { isDone = true };
        }

        internal static void Forget()
        {
            _prefabs.Clear();
            _assets.Clear();
            Assets.Forget();
        }
    }

    internal static class Assets
    {
        private static readonly Dictionary<string, string> _found = new Dictionary<string, string>();

        /// <summary>The file for an asset path: the exact name with any extension, or the name itself.</summary>
        internal static string Find(string folder, string path)
        {
            string full = Path.Combine(folder, path);
            if (!_found.TryGetValue(full, out string file))
            {
                file = Locate(full);
                _found[full] = file;
            }
            return file;
        }

        internal static void Forget()
        {
            _found.Clear();
        }

        private static string Locate(string full)
        {
            if (File.Exists(full))
            {
                return full;
            }
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir))
            {
                return null;
            }
            string name = Path.GetFileName(full);
            return Directory.GetFiles(dir).Where(f => string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(Path.GetFileName(f), name, StringComparison.OrdinalIgnoreCase))
                .OrderBy(f => f.EndsWith(".prefab") ? 0 : 1).FirstOrDefault();
        }

        internal static Object Load(string folder, string path, Type type, Dictionary<string, GameObject> prefabs, Dictionary<string, Object> assets)
        {
            // Art types come back as a new blank object on every call, even where no file exists,
            // whereas Unity returns null for a missing asset.
            if (IsArt(type))
            {
                var art = (Object)Activator.CreateInstance(type, true);
                art.name = Path.GetFileName(path);
                return art;
            }
            string file = Find(folder, path);
            if (file == null)
            {
                return null;
            }
            if (file.EndsWith(".prefab"))
            {
                if (type != typeof(Object) && !typeof(GameObject).IsAssignableFrom(type) && !typeof(Component).IsAssignableFrom(type))
                {
                    return null;
                }
                if (!prefabs.TryGetValue(file, out GameObject prefab))
                {
                    prefab = Prefab.Load(file);
                    prefab.name = Path.GetFileNameWithoutExtension(file);
                    prefabs[file] = prefab;
                }
                return typeof(Component).IsAssignableFrom(type) ? prefab.GetComponent(type) : prefab;
            }
            if (file.EndsWith(".asset"))
            {
                if (!assets.TryGetValue(file, out Object asset))
                {
                    asset = Prefab.ParseAsset(File.ReadAllText(file), file);
                    asset.name = Path.GetFileNameWithoutExtension(file);
                    assets[file] = asset;
                }
                return type.IsInstanceOfType(asset) ? asset : null;
            }
            if (type != typeof(Object) && type != typeof(TextAsset))
            {
                return null;
            }
            return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileNameWithoutExtension(file) };
        }

        internal static bool IsArt(Type type)
        {
            return typeof(Sprite).IsAssignableFrom(type) || typeof(Texture).IsAssignableFrom(type) || typeof(Material).IsAssignableFrom(type)
                || typeof(AudioClip).IsAssignableFrom(type) || typeof(Mesh).IsAssignableFrom(type) || typeof(Shader).IsAssignableFrom(type);
        }
    }

    /// <summary>An asset bundle: a folder of asset files.</summary>
    public class AssetBundle : Object
    {
        private static readonly List<AssetBundle> _loaded = new List<AssetBundle>();
        private readonly string _folder;
        private readonly Dictionary<string, GameObject> _prefabs = new Dictionary<string, GameObject>();
        private readonly Dictionary<string, Object> _assets = new Dictionary<string, Object>();

        private AssetBundle(string folder)
        {
            _folder = folder;
            name = Path.GetFileName(folder);
        }

        public static AssetBundle LoadFromFile(string path)
        {
            if (!Directory.Exists(path))
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
            string full = Path.GetFullPath(path);
            if (_loaded.Any(b => b._folder == full))
            {
                Debug.LogError("The AssetBundle '" + path + "' can't be loaded because another AssetBundle with the same files is already loaded.");
                return null;
            }
            var bundle = new AssetBundle(full);
            _loaded.Add(bundle);
            return bundle;
        }

        public static IEnumerable<AssetBundle> GetAllLoadedAssetBundles()
        {
            return _loaded.ToArray();
        }

        public static AssetBundleCreateRequest LoadFromFileAsync(string path)
        {
            var request = new AssetBundleCreateRequest { assetBundle = LoadFromFile(path) };
            request.isDone = true;
            return request;
        }

        internal static void Forget()
        {
            _loaded.Clear();
        }

        public string[] GetAllAssetNames()
        {
            return Directory.GetFiles(_folder).Select(f => Path.GetFileName(f).ToLowerInvariant()).ToArray();
        }

        public T LoadAsset<T>(string assetName) where T : Object
        {
            return LoadAsset(assetName, typeof(T)) as T;
        }

        public Object LoadAsset(string assetName, Type type)
        {
            if (destroyed)
            {
                return null;
            }
            return Assets.Load(_folder, assetName, type, _prefabs, _assets);
        }

        public T[] LoadAllAssets<T>() where T : Object
        {
            // Always empty for art types, whereas Unity returns the bundle's sprites, textures and
            // other art.
            if (Assets.IsArt(typeof(T)))
            {
                return new T[0];
            }
            return Directory.GetFiles(_folder).Select(f => LoadAsset<T>(Path.GetFileName(f)))
                .Where(a => a != null && !(a is TextAsset && typeof(T) != typeof(TextAsset))).ToArray();
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            // Only drops the bundle from the loaded list: the argument is ignored and loaded
            // objects stay, whereas Unity with true destroys them.
            _loaded.Remove(this);
        }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        public AssetBundle assetBundle { get; internal set; }
    }
}
