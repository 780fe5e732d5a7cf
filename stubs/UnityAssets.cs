// Stand-in for Unity's assets and downloads (UnityEngine): textures that encode and decode PNG through the
// Stb packages, sprites, text assets, Resources, WWW over file:// and http(s)://, the download cache, and
// asset bundles, which here are zip files with one entry an asset.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
    public enum TextureFormat { RGBA32 = 4 }

    public class Texture2D : Object
    {
        byte[] pixels;
        public int width { get; private set; }
        public int height { get; private set; }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new byte[width * height * 4];
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }

        public bool LoadImage(byte[] data)
        {
            ImageResult image = ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
            width = image.Width;
            height = image.Height;
            pixels = image.Data;
            return true;
        }

        public byte[] EncodeToPNG()
        {
            MemoryStream png = new MemoryStream();
            new ImageWriter().WritePng(pixels, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, png);
            return png.ToArray();
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, name = texture.name };
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
        public override string ToString() { return text; }
    }

    public static class Resources
    {
        /// <summary>Reads the asset named path from the Resources folder beside the running program.</summary>
        public static Object Load(string path)
        {
            string file = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources"), path + ".*").FirstOrDefault();
            return file == null ? null : Asset(Path.GetFileName(file), File.ReadAllBytes(file));
        }

        /// <summary>
        /// One asset from a file, by its extension: .png a Texture2D, .prefab a GameObject in the plain prefab
        /// form (a line a descendant's path), .json a ScriptableObject ("type" names its class), else a TextAsset.
        /// </summary>
        internal static Object Asset(string file, byte[] data)
        {
            string text = Encoding.UTF8.GetString(data);
            Object asset;
            switch (Path.GetExtension(file))
            {
                case ".png": Texture2D texture = new Texture2D(0, 0); texture.LoadImage(data); asset = texture; break;
                case ".prefab": asset = Prefab(text); break;
                case ".json": asset = Scriptable(JsonDocument.Parse(text).RootElement); break;
                default: asset = new TextAsset { text = text }; break;
            }
            asset.name = Path.GetFileNameWithoutExtension(file);
            return asset;
        }

        static GameObject Prefab(string paths)
        {
            GameObject root = new GameObject();
            foreach (string path in paths.Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
                Engine.Create(root.transform, path);
            // An asset is not part of the scene; Instantiate puts copies there.
            foreach (GameObject g in root.Tree()) Engine.objects.Remove(g);
            return root;
        }

        static Object Scriptable(JsonElement json)
        {
            string typeName = json.GetProperty("type").GetString();
            Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName)).First(t => t != null);
            Object asset = (Object)Activator.CreateInstance(type);
            foreach (JsonProperty p in json.EnumerateObject())
            {
                FieldInfo field = type.GetField(p.Name);
                if (field != null) field.SetValue(asset, Convert.ChangeType(p.Value.ToString(), field.FieldType, CultureInfo.InvariantCulture));
            }
            return asset;
        }
    }

    public static class Caching
    {
        public static bool ready { get { return true; } }
    }

    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient();
        static readonly Dictionary<string, Task<byte[]>> cache = new Dictionary<string, Task<byte[]>>();
        readonly Task<byte[]> download;

        public WWW(string url) : this(Fetch(url)) { }
        WWW(Task<byte[]> download) { this.download = download; }

        static Task<byte[]> Fetch(string url)
        {
            return url.StartsWith("file://") ? Task.Run(() => File.ReadAllBytes(new Uri(url).LocalPath)) : client.GetByteArrayAsync(url);
        }

        /// <summary>Reuses a finished or running download of the same URL and version.</summary>
        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            string key = version + " " + url;
            if (!cache.TryGetValue(key, out Task<byte[]> download) || download.IsFaulted) cache[key] = download = Fetch(url);
            return new WWW(download);
        }

        // The engine loop resumes a coroutine that yields a WWW once its download has ended.
        internal bool Finish()
        {
            Task.WhenAny(download).Wait();
            return true;
        }

        public string error { get { Finish(); return download.IsFaulted ? download.Exception.InnerException.Message : null; } }
        public AssetBundle assetBundle { get { return new AssetBundle(download.Result); } }
        // As in Unity, a failed download still gives a texture: a small placeholder image.
        public void LoadImageIntoTexture(Texture2D texture) { texture.LoadImage(error == null ? download.Result : new Texture2D(8, 8).EncodeToPNG()); }
        public void Dispose() { }
    }

    public class AssetBundle : Object
    {
        readonly List<Object> assets = new List<Object>();

        internal AssetBundle(byte[] zip)
        {
            using (ZipArchive archive = new ZipArchive(new MemoryStream(zip)))
                foreach (ZipArchiveEntry entry in archive.Entries)
                {
                    MemoryStream data = new MemoryStream();
                    using (Stream stream = entry.Open()) stream.CopyTo(data);
                    assets.Add(Resources.Asset(entry.Name, data.ToArray()));
                }
        }

        /// <summary>The bundle's first entry.</summary>
        public Object mainAsset { get { return assets.FirstOrDefault(); } }
        public Object LoadAsset(string name) { return assets.FirstOrDefault(a => a.name == name); }

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects) assets.ForEach(Destroy);
            assets.Clear();
        }
    }
}
