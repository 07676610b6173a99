// Stand-in for the Unity engine (UnityEngine), which cannot run on this machine. It holds only the
// members that the game calls, and runs what Unity would: Awake/OnEnable/Start/Update/OnDisable by
// name, coroutines and WaitForSeconds on simulated time, Resources from a folder, PlayerPrefs and
// persistentDataPath in the folder that GAME_DATA_DIR names, JsonUtility on public fields,
// Instantiate of a prefab with its children, Destroy and Unity's null for destroyed objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public struct Vector2
    {
        public float x;
        public float y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public override string ToString() => $"({x:0.##}, {y:0.##})";
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color black => new Color(0, 0, 0, 1);
        public static Color white => new Color(1, 1, 1, 1);
        /// <summary>
        /// t is not clamped in this stub, so values outside 0 to 1 extrapolate; Unity's Color.Lerp
        /// clamps t to that range.
        /// </summary>
        public static Color Lerp(Color from, Color to, float t) => new Color(
            from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
    }

    public static class Mathf
    {
        public static int Abs(int value) => Math.Abs(value);
    }

    /// <summary>UNITY_RANDOM_SEED, when set, makes a run repeatable.</summary>
    public static class Random
    {
        private static readonly System.Random mRandom = int.TryParse(Environment.GetEnvironmentVariable("UNITY_RANDOM_SEED"), out int seed)
            ? new System.Random(seed) : new System.Random();
        // Unity's float range includes both ends; the int range excludes max.
        public static float Range(float min, float max) => min + (float)mRandom.NextDouble() * (max - min);
        public static int Range(int min, int max) => max <= min ? min : mRandom.Next(min, max);
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1080 by 1920 in this stub; Unity reports the real screen or window size.
        /// </summary>
        public static int width = 1080;
        public static int height = 1920;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Time
    {
        public static float time { get; internal set; }
    }

    public static class Application
    {
        private static string mDataPath;

        /// <summary>The folder that GAME_DATA_DIR names, or ./save.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (mDataPath == null)
                {
                    mDataPath = Path.GetFullPath(Environment.GetEnvironmentVariable("GAME_DATA_DIR") ?? "save");
                    Directory.CreateDirectory(mDataPath);
                }
                return mDataPath;
            }
        }
    }

    public static class PlayerPrefs
    {
        private static Dictionary<string, JsonElement> mValues;
        private static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        private static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (mValues == null)
                {
                    mValues = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, JsonElement>();
                }
                return mValues;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out JsonElement v) ? (int)v.GetDouble() : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => Values.TryGetValue(key, out JsonElement v) ? (float)v.GetDouble() : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);

        private static void Set(string key, double value)
        {
            // 真机上退出时写盘, 这里每次写入
            Values[key] = JsonSerializer.SerializeToElement(value);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// Unlike Unity's JsonUtility, System.Text.Json here also writes and reads public
        /// properties, and it ignores private fields marked SerializeField.
        /// </summary>
        private static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true };
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), Options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, Options);
    }

    public class Object
    {
        private string mName;
        internal bool Destroyed;

        public virtual string name
        {
            get { return mName; }
            set { mName = value; }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.Destroyed;
            bool bNull = ReferenceEquals(b, null) || b.Destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object other) => other is Object o ? this == o : other == null && Destroyed;
        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            GameObject copy = GameObject.Clone(source, parent);
            copy.name = source.name + "(Clone)";
            Engine.Activate(copy);
            return original is GameObject ? (T)(Object)copy : (T)(Object)copy.GetComponent(original.GetType());
        }

        /// <summary>
        /// Destruction takes effect at once and no OnDestroy is sent; Unity delays destruction
        /// until after the current frame's update and calls OnDestroy.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go)
            {
                go.SetActive(false);
                go.transform.SetParent(null);
                go.MarkDestroyed();
            }
            else if (obj is Component c)
            {
                c.Destroyed = true;
                c.gameObject.Components.Remove(c);
            }
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();
        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            // Every object gets a RectTransform in this stub; in Unity a new GameObject has a
            // plain Transform.
            transform = new RectTransform();
            transform.Attach(this);
            Engine.Roots.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelf == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy)
            {
                if (value)
                {
                    Engine.Activate(this);
                }
                else
                {
                    Engine.Deactivate(this);
                }
            }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.Attach(this);
            if (activeInHierarchy)
            {
                Engine.Activate(c);
            }
            return c;
        }

        public T GetComponent<T>() => Components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => Components.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponents<T>() => Components.OfType<T>().ToArray();

        internal void MarkDestroyed()
        {
            Destroyed = true;
            Engine.Roots.Remove(this);
            foreach (Component c in Components)
            {
                c.Destroyed = true;
            }
            foreach (Transform child in transform.Children.ToArray())
            {
                child.gameObject.MarkDestroyed();
            }
        }

        /// <summary>Copies an object with its children; references inside the copied tree point at the copies.</summary>
        internal static GameObject Clone(GameObject source, Transform parent)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, parent, map);
            foreach (Object o in map.Values.ToArray())
            {
                if (o is Component c && !(c is Transform))
                {
                    for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    {
                        foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        {
                            if (f.GetValue(c) is Object r && map.TryGetValue(r, out Object mapped))
                            {
                                f.SetValue(c, mapped);
                            }
                        }
                    }
                }
            }
            return copy;
        }

        private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.activeSelf = source.activeSelf;
            map[source] = copy;
            map[source.transform] = copy.transform;
            ((RectTransform)copy.transform).CopyFrom((RectTransform)source.transform);
            copy.transform.SetParent(parent);
            foreach (Component c in source.Components)
            {
                if (!(c is Transform))
                {
                    Component cc = c.CloneComponent();
                    cc.Attach(copy);
                    map[c] = cc;
                }
            }
            foreach (Transform child in source.transform.Children)
            {
                CloneTree(child.gameObject, copy.transform, map);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; private set; }
        public Transform transform => gameObject.transform;

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        internal void Attach(GameObject go)
        {
            gameObject = go;
            go.Components.Add(this);
        }

        internal virtual Component CloneComponent() => (Component)MemberwiseClone();

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> Children = new List<Transform>();
        private Transform mParent;
        public Vector3 localPosition;

        public Transform parent
        {
            get { return mParent; }
            set { SetParent(value); }
        }

        public Vector3 position
        {
            // World position is only the sum of local positions up the chain; Unity also applies
            // each parent's rotation and scale.
            get { return mParent == null ? localPosition : mParent.position + localPosition; }
            set { localPosition = mParent == null ? value : value - mParent.position; }
        }

        public IEnumerator GetEnumerator() => Children.ToArray().GetEnumerator();

        /// <summary>
        /// The local position is kept, so the world position moves with the new parent; Unity's
        /// SetParent(parent) keeps the world position by default.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            mParent?.Children.Remove(this);
            mParent = newParent;
            newParent?.Children.Add(this);
            if (newParent == null)
            {
                if (!gameObject.Destroyed && !Engine.Roots.Contains(gameObject))
                {
                    Engine.Roots.Add(gameObject);
                }
            }
            else
            {
                Engine.Roots.Remove(gameObject);
            }
        }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// These are plain fields in this stub, not linked to localPosition or to each other as in
        /// Unity's RectTransform.
        /// </summary>
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;
        public Vector2 offsetMax;

        internal void CopyFrom(RectTransform other)
        {
            localPosition = other.localPosition;
            anchoredPosition = other.anchoredPosition;
            sizeDelta = other.sizeDelta;
            offsetMax = other.offsetMax;
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here: changing it sends no OnEnable or OnDisable, unlike Unity.
        /// </summary>
        public bool enabled = true;
    }

    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;
        public WaitForSeconds(float seconds) { Seconds = seconds; }
    }

    public class Coroutine : YieldInstruction
    {
        internal readonly IEnumerator Routine;
        internal float WakeTime;
        internal Coroutine(IEnumerator routine) { Routine = routine; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal List<Coroutine> Coroutines = new List<Coroutine>();
        internal bool Awoken;
        internal bool Started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine(routine);
            Coroutines.Add(c);
            Engine.Step(c, this);
            return c;
        }

        public void StopAllCoroutines()
        {
            Coroutines.Clear();
        }

        internal override Component CloneComponent()
        {
            MonoBehaviour copy = (MonoBehaviour)base.CloneComponent();
            copy.Coroutines = new List<Coroutine>();
            copy.Awoken = false;
            copy.Started = false;
            return copy;
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Returns the first Camera on any active object in tree order; Unity's Camera.main returns
        /// the first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => Engine.AllObjects().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        /// <summary>Heard by the host: the source (null for PlayClipAtPoint) and the clip.</summary>
        public static event Action<AudioSource, AudioClip> Played;
        public AudioClip clip;
        public bool loop;
        /// <summary>
        /// Nothing plays on awake in this stub, whatever this flag says; Unity starts the clip when
        /// the source is enabled.
        /// </summary>
        public bool playOnAwake = true;
        public float volume = 1;
        /// <summary>
        /// Only Play, Pause and UnPause change this, so it stays true after a clip would have
        /// ended; Unity clears it when playback finishes.
        /// </summary>
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = clip != null;
            Played?.Invoke(this, clip);
        }

        public void Pause() => isPlaying = false;
        public void UnPause() => isPlaying = true;
        /// <summary>
        /// The position is ignored here; Unity plays the clip from a temporary object at that
        /// point.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Played?.Invoke(null, clip);
    }

    /// <summary>Loads from the folder that Resources.RootPath names: text, images and sounds by path without extension.</summary>
    public static class Resources
    {
        public static string RootPath = "Resources";

        private static readonly Dictionary<Type, string[]> Extensions = new Dictionary<Type, string[]>
        {
            { typeof(TextAsset), new[] { ".txt", ".json", ".bytes" } },
            { typeof(Sprite), new[] { ".png", ".jpg" } },
            { typeof(AudioClip), new[] { ".wav", ".ogg", ".mp3" } },
        };

        public static T Load<T>(string path) where T : Object
        {
            string file = Extensions[typeof(T)].Select(e => Path.Combine(RootPath, path + e)).FirstOrDefault(File.Exists);
            return file == null ? null : Make<T>(file);
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(RootPath, path);
            if (!Directory.Exists(dir))
            {
                return new T[0];
            }
            return Directory.GetFiles(dir).Where(f => Extensions[typeof(T)].Contains(Path.GetExtension(f)))
                .OrderBy(f => f, StringComparer.Ordinal).Select(Make<T>).ToArray();
        }

        /// <summary>
        /// Does nothing in this stub; Unity unloads assets that nothing references and returns an
        /// AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets()
        {
        }

        private static T Make<T>(string file) where T : Object
        {
            // Only text assets get the file's content; sprites and clips are empty objects named
            // after the file, where Unity would decode the image or sound.
            Object asset = typeof(T) == typeof(TextAsset) ? new TextAsset(File.ReadAllText(file)) : (Object)Activator.CreateInstance(typeof(T));
            asset.name = Path.GetFileNameWithoutExtension(file);
            return (T)asset;
        }
    }

    /// <summary>
    /// The player loop: lifecycle messages by name, then Start, Update, coroutines and tweens each frame.
    /// While Loading is set (a scene being built) nothing is called.
    /// </summary>
    public static class Engine
    {
        public static bool Loading;
        internal static readonly List<GameObject> Roots = new List<GameObject>();

        public static IEnumerable<GameObject> AllObjects() => Roots.ToArray().SelectMany(Tree);

        /// <summary>Takes an object out of the scene, as a prefab asset is.</summary>
        public static void MakeAsset(GameObject go) => Roots.Remove(go);

        private static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.Children.ToArray())
            {
                foreach (GameObject g in Tree(child.gameObject))
                {
                    yield return g;
                }
            }
        }

        /// <summary>Ends loading: Awake and OnEnable for every active object, as a scene load does.</summary>
        public static void Load()
        {
            Loading = false;
            foreach (GameObject go in Roots.ToArray())
            {
                if (go.activeSelf)
                {
                    Activate(go);
                }
            }
        }

        /// <summary>Quits: OnApplicationQuit for every script, as Unity sends it.</summary>
        public static void Quit()
        {
            foreach (MonoBehaviour mb in AllObjects().SelectMany(g => g.Components.OfType<MonoBehaviour>()).ToArray())
            {
                Call(mb, "OnApplicationQuit");
            }
        }

        internal static void Activate(GameObject go)
        {
            if (Loading || !go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.Components.ToArray())
            {
                Activate(c);
            }
            foreach (Transform child in go.transform.Children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    Activate(child.gameObject);
                }
            }
        }

        internal static void Activate(Component c)
        {
            if (Loading || !(c is MonoBehaviour mb) || mb.Destroyed)
            {
                return;
            }
            if (!mb.Awoken)
            {
                mb.Awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabled && mb.gameObject.activeInHierarchy)
            {
                Call(mb, "OnEnable");
            }
        }

        internal static void Deactivate(GameObject go)
        {
            if (Loading)
            {
                return;
            }
            foreach (MonoBehaviour mb in go.Components.OfType<MonoBehaviour>().ToArray())
            {
                // 物体隐藏时协程停止
                mb.Coroutines.Clear();
                if (mb.Awoken && mb.enabled)
                {
                    Call(mb, "OnDisable");
                }
            }
            foreach (Transform child in go.transform.Children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    Deactivate(child.gameObject);
                }
            }
        }

        private static void Call(MonoBehaviour mb, string method)
        {
            for (Type t = mb.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null)
                {
                    m.Invoke(mb, null);
                    return;
                }
            }
        }

        /// <summary>Runs one frame of dt seconds.</summary>
        public static void Frame(float dt)
        {
            // Only Start, Update and coroutines run each frame here; Unity's player loop also
            // sends FixedUpdate and LateUpdate.
            Time.time += dt;
            List<MonoBehaviour> live = AllObjects().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.Components.OfType<MonoBehaviour>()).Where(m => m.enabled && m.Awoken).ToList();
            foreach (MonoBehaviour mb in live.Where(m => !m.Started))
            {
                mb.Started = true;
                Call(mb, "Start");
            }
            foreach (MonoBehaviour mb in live)
            {
                Call(mb, "Update");
            }
            foreach (MonoBehaviour mb in live)
            {
                foreach (Coroutine c in mb.Coroutines.ToArray())
                {
                    if (c.WakeTime <= Time.time + 1e-4f)
                    {
                        Step(c, mb);
                    }
                }
            }
            DG.Tweening.DOTween.Frame(dt);
        }

        internal static void Step(Coroutine c, MonoBehaviour mb)
        {
            if (!mb.Coroutines.Contains(c))
            {
                return;
            }
            if (!c.Routine.MoveNext())
            {
                mb.Coroutines.Remove(c);
                return;
            }
            // Any yield other than WaitForSeconds, including a Coroutine or null, resumes on the
            // next frame; Unity waits for a yielded Coroutine to finish.
            c.WakeTime = c.Routine.Current is WaitForSeconds w ? Time.time + w.Seconds : Time.time;
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> mListeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => mListeners.Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in mListeners.ToArray())
            {
                call(arg0);
            }
        }
    }
}
