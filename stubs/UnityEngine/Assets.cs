// Stand-in for Unity's saved settings, JSON, assets and the renderer, sound and effect
// components. The renderer draws nothing: textures stay blank, cameras render nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    // Kept in a file under persistentDataPath, as a device keeps them.
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }

        static Store store;
        static string storeFile;

        static Store Current()
        {
            string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
            if (file != storeFile)
            {
                storeFile = file;
                store = File.Exists(file) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(file)) : new Store();
            }
            return store;
        }

        static void Save()
        {
            File.WriteAllText(storeFile, JsonConvert.SerializeObject(store));
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            return Current().ints.TryGetValue(key, out int v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Current().ints[key] = value;
            // Each SetInt and SetString writes the whole store to the file at once. Unity keeps
            // changes in memory and writes them on PlayerPrefs.Save or when the application quits.
            Save();
        }

        public static string GetString(string key)
        {
            return GetString(key, "");
        }

        public static string GetString(string key, string defaultValue)
        {
            return Current().strings.TryGetValue(key, out string v) ? v : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Current().strings[key] = value;
            Save();
        }
    }

    // Public and [SerializeField] fields, as Unity's JsonUtility; the work is handed on to Json.NET.
    public static class JsonUtility
    {
        class FieldsOnly : DefaultContractResolver
        {
            protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
            {
                // A public field marked [NonSerialized] is still written and read here, while
                // Unity's JsonUtility leaves it out.
                return type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Where(f => f.IsPublic || f.GetCustomAttribute<SerializeField>() != null)
                    .Select(f =>
                    {
                        JsonProperty p = CreateProperty(f, memberSerialization);
                        p.Readable = p.Writable = true;
                        return p;
                    }).ToList();
            }
        }

        static readonly JsonSerializerSettings settings = new JsonSerializerSettings { ContractResolver = new FieldsOnly() };

        public static string ToJson(object obj)
        {
            return JsonConvert.SerializeObject(obj, settings);
        }

        public static T FromJson<T>(string json)
        {
            // Made without a constructor when it has none without parameters, as Unity does.
            object obj = typeof(T).GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance<T>() : RuntimeHelpers.GetUninitializedObject(typeof(T));
            JsonConvert.PopulateObject(json, obj, settings);
            return (T)obj;
        }
    }

    // Assets from the game's Resources/ folder beside the program, and prefabs the host registers.
    public static class Resources
    {
        static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (typeof(T) == typeof(GameObject))
            {
                return EngineHost.prefabs.TryGetValue(path, out GameObject prefab) ? prefab as T : null;
            }
            if (typeof(T) == typeof(TextAsset))
            {
                string text = new[] { ".json", ".txt" }.Select(e => file + e).Where(File.Exists).Select(File.ReadAllText).FirstOrDefault();
                return text == null ? null : new TextAsset { text = text, name = Path.GetFileName(path) } as T;
            }
            if (typeof(T) == typeof(Sprite) && File.Exists(file + ".png"))
            {
                if (!sprites.TryGetValue(path, out Sprite sprite))
                {
                    // A PNG's width and height stand big-endian at bytes 16 and 20.
                    byte[] head = File.ReadAllBytes(file + ".png").Take(24).Reverse().ToArray();
                    // The texture takes the PNG's width and height, but its pixels stay blank. A
                    // sprite that Unity loads carries the image itself.
                    var tex = new Texture2D(BitConverter.ToInt32(head, 4), BitConverter.ToInt32(head, 0), TextureFormat.RGB24, false);
                    sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), Vector2.zero);
                    sprite.name = Path.GetFileName(path);
                    sprites[path] = sprite;
                }
                return sprite as T;
            }
            return null;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            // The pivot argument is dropped here, while Unity's sprite keeps it.
            return new Sprite { texture = texture, rect = rect, name = "" };
        }
    }

    public enum TextureFormat
    {
        RGB24
    }

    public enum FilterMode
    {
        Point,
        Bilinear,
        Trilinear
    }

    public enum TextureWrapMode
    {
        Repeat,
        Clamp
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
        public FilterMode filterMode { get; set; }
        public TextureWrapMode wrapMode { get; set; }
        public int anisoLevel { get; set; }
    }

    public class Texture2D : Texture
    {
        readonly byte[] pixels;

        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
            pixels = new byte[width * height * 3];
        }

        // The stand-in renderer draws nothing, so what is read stays blank.
        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        public void Apply()
        {
        }

        // Real PNG bytes of the pixel buffer: 8-bit RGB, one filter byte a row.
        public byte[] EncodeToPNG()
        {
            var raw = new MemoryStream();
            using (var z = new ZLibStream(raw, CompressionLevel.Fastest, true))
            {
                for (int y = 0; y < height; y++)
                {
                    z.WriteByte(0);
                    z.Write(pixels, y * width * 3, width * 3);
                }
            }
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var header = new List<byte>();
            header.AddRange(BigEndian(width));
            header.AddRange(BigEndian(height));
            header.AddRange(new byte[] { 8, 2, 0, 0, 0 });
            Chunk(png, "IHDR", header.ToArray());
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static byte[] BigEndian(int v)
        {
            return BitConverter.GetBytes(v).Reverse().ToArray();
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] body = type.Select(c => (byte)c).Concat(data).ToArray();
            uint crc = 0xFFFFFFFF;
            foreach (byte b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
                }
            }
            s.Write(BigEndian(data.Length));
            s.Write(body);
            s.Write(BigEndian((int)~crc));
        }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;
        public bool isPowerOfTwo { get; set; }
        public int antiAliasing { get; set; }

        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Camera : Behaviour
    {
        public RenderTexture targetTexture;

        public void Render()
        {
        }
    }

    public class AudioClip : Object
    {
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            // Only the name is kept. The length, channels and frequency arguments are dropped,
            // while Unity's clip reports its samples, channels and frequency.
            return new AudioClip { name = name };
        }
    }

    // Plays nothing; it records what it plays.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // isPlaying stays true for as long as the source lives once a clip is set. Unity's
            // turns false when a clip that does not loop has ended.
            isPlaying = clip != null;
            Debug.Log("[sound] " + name + " plays " + (clip == null ? "nothing" : clip.name));
        }
    }

    public class Animator : Behaviour
    {
        internal string state;

        public void Play(string stateName)
        {
            state = stateName;
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }
    }

    public class Canvas : Behaviour
    {
        public int sortingOrder;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }
}
