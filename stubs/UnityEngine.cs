// Stand-in for the Unity engine (UnityEngine): the objects, their hierarchy and the values the game's
// scripts use. Not Unity: written here from the scripts' calls so that they run without the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        static bool Alive(Object o) => o is not null && !o.destroyed;
        public static bool operator ==(Object a, Object b) => Alive(a) ? ReferenceEquals(a, b) : !Alive(b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        // Takes effect at the end of the current frame.
        public static void Destroy(Object o)
        {
            if (Alive(o)) Host.destroyQueue.Add(o);
        }

        public static GameObject Instantiate(GameObject original, Transform parent, bool worldPositionStays)
        {
            return Host.Clone(original, parent, worldPositionStays);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool asset;
        bool active = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Host.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Host.Refresh(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        internal Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public T[] GetComponentsInChildren<T>() =>
            Host.Tree(this).Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        internal Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            // As the engine's serializer leaves them: no public string or list is null.
            foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public).Where(f => f.GetValue(c) == null))
            {
                if (f.FieldType == typeof(string)) f.SetValue(c, "");
                else if (typeof(IList).IsAssignableFrom(f.FieldType) && f.FieldType.IsGenericType) f.SetValue(c, Activator.CreateInstance(f.FieldType));
            }
            Attach(c);
            if (c is MonoBehaviour b) Host.behaviours.Add(b);
            Host.Refresh(this);
            return c;
        }

        void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        bool on = true;
        internal bool awake, live, started;

        public bool enabled
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                Host.Refresh(gameObject);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => Host.invokes.Add((this, methodName, Host.time + time));
    }

    public sealed class Transform : Component
    {
        Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get => parentT; set => SetParent(value); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        N.Matrix4x4 World
        {
            get
            {
                var local = N.Matrix4x4.CreateScale(localScale.N) * N.Matrix4x4.CreateFromQuaternion(localRotation.q) * N.Matrix4x4.CreateTranslation(localPosition.N);
                return parentT is null ? local : local * parentT.World;
            }
        }

        public Vector3 position
        {
            get => new Vector3(World.Translation);
            set
            {
                N.Matrix4x4.Invert(parentT is null ? N.Matrix4x4.Identity : parentT.World, out var inverse);
                localPosition = new Vector3(N.Vector3.Transform(value.N, inverse));
            }
        }

        public Quaternion rotation
        {
            get => parentT is null ? localRotation : parentT.rotation * localRotation;
            set => localRotation = parentT is null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
            // Only position and rotation are kept; Unity's worldPositionStays also adjusts
            // localScale to keep the world scale.
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
            }
            Host.Refresh(gameObject);
        }

        // "a/b/c": children by name, inactive ones too.
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (var part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t is null) return null;
            }
            return t;
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        internal Vector3(N.Vector3 v) : this(v.X, v.Y, v.Z) { }
        internal N.Vector3 N => new N.Vector3(x, y, z);

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public float magnitude => N.Length();
        public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : zero;
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        /// <summary>
        /// Trailing zeros are dropped, e.g. (1, 0.5, 0), where Unity prints a fixed number of
        /// decimals.
        /// </summary>
        public override string ToString() => FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})");
    }

    public struct Quaternion
    {
        internal N.Quaternion q;
        Quaternion(N.Quaternion q) { this.q = q; }

        public static Quaternion identity => new Quaternion(N.Quaternion.Identity);
        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.q * b.q);
        public static Quaternion Inverse(Quaternion a) => new Quaternion(N.Quaternion.Inverse(a.q));

        // Unity's order: z first, then x, then y.
        public static Quaternion Euler(Vector3 e)
        {
            float r = MathF.PI / 180;
            return new Quaternion(N.Quaternion.CreateFromAxisAngle(N.Vector3.UnitY, e.y * r)
                * N.Quaternion.CreateFromAxisAngle(N.Vector3.UnitX, e.x * r)
                * N.Quaternion.CreateFromAxisAngle(N.Vector3.UnitZ, e.z * r));
        }

        public Vector3 eulerAngles
        {
            get
            {
                float x = q.X, y = q.Y, z = q.Z, w = q.W;
                float ex = MathF.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1));
                float ey = MathF.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
                float ez = MathF.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
                static float Deg(float a) => (a * 180 / MathF.PI + 360) % 360;
                return new Vector3(Deg(ex), Deg(ey), Deg(ez));
            }
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color red => new Color(1, 0, 0, 1);
        public static Color white => new Color(1, 1, 1, 1);
        public static Color clear => new Color(0, 0, 0, 0);
        /// <summary>
        /// Trailing zeros are dropped here too, where Unity prints fixed decimals.
        /// </summary>
        public override string ToString() => FormattableString.Invariant($"RGBA({r:0.##}, {g:0.##}, {b:0.##}, {a:0.##})");
    }

    public class Sprite : Object { }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class HideInInspector : Attribute { }

    public class AudioSource : Behaviour
    {
        // No sound device here: playing is only recorded.
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying never turns false again, since no clip ends here.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>
    /// Only six of Unity's SystemLanguage values exist here.
    /// </summary>
    public enum SystemLanguage { Chinese, ChineseSimplified, ChineseTraditional, English, Japanese, Unknown }

    public static class Application
    {
        // From the machine's UI culture.
        public static SystemLanguage systemLanguage
        {
            get
            {
                var culture = CultureInfo.CurrentUICulture;
                // Any language other than Chinese, Japanese or English gives Unknown, where Unity
                // would name it. The invariant culture, "iv", counts as English.
                switch (culture.TwoLetterISOLanguageName)
                {
                    case "zh":
                        return culture.Name.Contains("Hant") || culture.Name is "zh-TW" or "zh-HK" or "zh-MO"
                            ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
                    case "ja": return SystemLanguage.Japanese;
                    case "en": case "iv": return SystemLanguage.English;
                    default: return SystemLanguage.Unknown;
                }
            }
        }
    }

    // Kept in a file beside the build, so that they last between runs.
    public static class PlayerPrefs
    {
        public static string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static Dictionary<string, string> prefs;

        static Dictionary<string, string> All => prefs ??= File.Exists(path)
            ? File.ReadAllLines(path).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static int GetInt(string key) => All.TryGetValue(key, out var v) && int.TryParse(v, out int i) ? i : 0;
        public static string GetString(string key) => All.TryGetValue(key, out var v) ? v : "";
        public static void SetInt(string key, int value) => SetString(key, value.ToString(CultureInfo.InvariantCulture));

        public static void SetString(string key, string value)
        {
            All[key] = value;
            // The whole file is rewritten on every set, while Unity writes its prefs on Save or at
            // quit.
            File.WriteAllLines(path, All.Select(p => p.Key + "\t" + p.Value));
        }

        public static void DeleteAll()
        {
            All.Clear();
            File.Delete(path);
        }
    }

    // Reads the game's Resources folder, copied beside the build: prefabs (.prefab), sprites (.png), text.
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            string key = typeof(T).Name + ":" + path;
            if (!loaded.TryGetValue(key, out var found))
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
                string dir = Path.GetDirectoryName(file);
                var files = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(file) + ".*") : new string[0];
                foreach (var f in files)
                {
                    string ext = Path.GetExtension(f), name = Path.GetFileNameWithoutExtension(f);
                    // All files of that name with any extension are tried, and the last one that
                    // fits wins. A Sprite carries only the file's name and no pixels.
                    if (typeof(T) == typeof(GameObject) && ext == ".prefab") found = Prefab.Read(f);
                    else if (typeof(T) == typeof(Sprite) && ext == ".png") found = new Sprite { name = name };
                    else if (typeof(T) == typeof(TextAsset) && ext != ".prefab" && ext != ".png") found = new TextAsset { name = name, text = File.ReadAllText(f) };
                }
                // A miss is cached too, as null, so a file added later is not seen.
                loaded[key] = found;
            }
            return found as T;
        }
    }

    // A prefab file: "@Name" starts an object ("inactive" after it leaves it off), a line below it
    // names a script with its field values ("field=value"); deeper lines are children.
    // Values that refer to objects are paths from the prefab's root ("." for the root).
    static class Prefab
    {
        internal static GameObject Read(string file)
        {
            var stack = new List<GameObject>();
            var values = new List<(Component c, FieldInfo f, string v)>();
            foreach (var raw in File.ReadAllLines(file))
            {
                string line = raw.Trim();
                if (line == "" || line[0] == '#') continue;
                // Each level of indent is two spaces; a script line sits one level below its
                // object.
                int depth = (raw.Length - raw.TrimStart().Length) / 2;
                var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (words[0][0] == '@')
                {
                    var go = new GameObject(words[0].Substring(1)) { asset = true };
                    go.SetActive(!words.Contains("inactive"));
                    stack.RemoveRange(depth, stack.Count - depth);
                    if (depth > 0) go.transform.SetParent(stack[depth - 1].transform, false);
                    stack.Add(go);
                    continue;
                }
                var c = stack[depth - 1].AddComponent(FindType(words[0]));
                foreach (var w in words.Skip(1))
                {
                    var kv = w.Split('=', 2);
                    values.Add((c, c.GetType().GetField(kv[0]), kv[1]));
                }
            }
            var root = stack[0].transform;
            foreach (var (c, f, v) in values) f.SetValue(c, Parse(f.FieldType, v, root));
            return root.gameObject;
        }

        static object Parse(Type type, string v, Transform root)
        {
            if (type == typeof(Sprite)) return Resources.Load<Sprite>(v);
            if (type.IsEnum) return Enum.Parse(type, v);
            if (type == typeof(Color))
            {
                var p = v.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
                return new Color(p[0], p[1], p[2], p[3]);
            }
            // Other field types go through Convert.ChangeType, so only simple values such as
            // numbers, strings and bools can be set. Unity's serializer also fills lists and
            // nested classes.
            if (!typeof(Object).IsAssignableFrom(type)) return Convert.ChangeType(v, type, CultureInfo.InvariantCulture);
            var t = v == "." ? root : root.Find(v);
            return type == typeof(GameObject) ? t.gameObject : t.gameObject.GetComponent(type);
        }

        static Type FindType(string name) => AppDomain.CurrentDomain.GetAssemblies()
            .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); } })
            .First(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
    }
}
