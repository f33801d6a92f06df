// Stand-in for the Unity engine's runtime: the loaded scene, the frame loop, Instantiate's copy,
// Destroy, scene loading, Time, Input, Screen, Application and PlayerPrefs. The player (player/)
// drives it through the Engine class, as the Unity player drives the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    /// <summary>The host's side of the engine: what the player calls to build scenes and run frames.</summary>
    public static partial class Engine
    {
        /// <summary>Where print and the engine's messages go.</summary>
        public static TextWriter Out = Console.Out;

        /// <summary>The scene builders, by the names Application.LoadLevel uses.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

        public static string CurrentScene { get; private set; }
        /// <summary>How many scenes have been loaded since the start.</summary>
        public static int LoadCount { get; private set; }
        public static bool QuitRequested { get; internal set; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static bool building;
        internal static string pendingScene;
        internal static double time;
        internal static double unscaledTime;
        internal static int frameCount;
        static readonly HashSet<string> reported = new HashSet<string>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>A fresh start: no scene, time at zero, PlayerPrefs read again from their file.</summary>
        public static void Reset()
        {
            Unload();
            CurrentScene = null;
            QuitRequested = false;
            pendingScene = null;
            time = unscaledTime = 0;
            frameCount = 0;
            Time.timeScale = 1;
            Application.targetFrameRate = -1;
            Screen.SetResolution(1024, 768, false);
            Resources.cache.Clear();
            PlayerPrefs.Load();
            ClearInput();
        }

        /// <summary>The active objects of the scene, in the order they were created.</summary>
        public static IEnumerable<GameObject> ActiveObjects => objects.Where(o => o.activeInHierarchy).ToArray();

        /// <summary>The scene's type named by a class name, from the game's scripts or the stand-ins.</summary>
        public static Type FindType(string className)
        {
            foreach (string assemblyName in new[] { "Assembly-CSharp", "Stubs" })
            {
                Type type = Assembly.Load(assemblyName).GetTypes().FirstOrDefault(t => t.Name == className && typeof(Component).IsAssignableFrom(t));
                if (type != null) return type;
            }
            return null;
        }

        public static void SetMouse(Vector3 position, bool down, bool held, bool up, bool overUI)
        {
            Input.mouse = position;
            Input.down = down;
            Input.held = held;
            Input.up = up;
            EventSystem.current.pointerOverUI = overUI;
        }

        public static void PressKey(KeyCode key) => Input.keys.Add(key);

        public static void SetTouches(Touch[] touches) => Input.touchList = touches;

        /// <summary>Releases this frame's input; the mouse stays where it was.</summary>
        public static void ClearInput()
        {
            Input.down = Input.held = Input.up = false;
            Input.keys.Clear();
            Input.touchList = new Touch[0];
            EventSystem.current.pointerOverUI = false;
        }

        /// <summary>
        /// One frame: Start for behaviours that have not started, the host's input handling, Update,
        /// coroutines, LateUpdate, OnGUI, visibility changes, then destroys and a pending scene load.
        /// </summary>
        public static void RunFrame(Action beforeUpdate = null)
        {
            frameCount++;
            time += Time.deltaTime;
            // unscaledTime advances by a fixed step of one frame at the target rate, not by
            // wall-clock time as in Unity. With no target rate that step is 1/30 s, and at a
            // target of 60 it is 1/60 s, whatever timeScale is.
            unscaledTime += 1.0 / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30);

            foreach (MonoBehaviour behaviour in Behaviours())
                if (IsLive(behaviour) && !behaviour.started)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            beforeUpdate?.Invoke();
            CallStarted("Update");
            foreach (Coroutine coroutine in routines.ToArray())
            {
                if (coroutine.lastFrame == frameCount) continue;
                if (!coroutine.owner || !coroutine.owner.gameObject.activeInHierarchy) routines.Remove(coroutine);
                else if (time >= coroutine.resumeAt) Step(coroutine);
            }
            CallStarted("LateUpdate");
            GUIState.BeginPass();
            CallStarted("OnGUI");
            GUIState.EndPass();
            UpdateVisibility();
            DestroyQueued();
            LoadPendingScene();
        }

        /// <summary>Loads the scene Application.LoadLevel asked for, if any.</summary>
        public static void LoadPendingScene()
        {
            if (pendingScene == null) return;
            string sceneName = pendingScene;
            pendingScene = null;
            if (!Scenes.TryGetValue(sceneName, out Action build))
            {
                Out.WriteLine("scene " + sceneName + " is not built yet");
                return;
            }
            Unload();
            CurrentScene = sceneName;
            LoadCount++;
            building = true;
            try { build(); }
            finally { building = false; }
            foreach (GameObject o in objects.ToArray())
                if (o.activeInHierarchy)
                    foreach (MonoBehaviour behaviour in o.components.OfType<MonoBehaviour>().ToArray()) Awake(behaviour);
            Out.WriteLine("loaded scene " + sceneName);
        }

        /// <summary>
        /// Objects of the old scene are only flagged destroyed, with no OnDestroy message, which
        /// Unity sends when it unloads a scene.
        /// </summary>
        static void Unload()
        {
            foreach (GameObject o in objects)
            {
                o.destroyed = true;
                foreach (Component component in o.components) component.destroyed = true;
            }
            objects.Clear();
            routines.Clear();
            destroyQueue.Clear();
            reported.Clear();
            GUIState.Clear();
            EventSystem.current = new EventSystem();
        }

        static IEnumerable<MonoBehaviour> Behaviours() =>
            objects.ToArray().SelectMany(o => o.components.OfType<MonoBehaviour>().ToArray()).ToArray();

        static bool IsLive(MonoBehaviour behaviour) => !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy;

        static void CallStarted(string message)
        {
            foreach (MonoBehaviour behaviour in Behaviours())
                if (behaviour.started && IsLive(behaviour)) Call(behaviour, message);
        }

        internal static void Call(MonoBehaviour behaviour, string message)
        {
            MethodInfo method = FindMethod(behaviour.GetType(), message, 0);
            if (method != null) Invoke(behaviour, method, null);
        }

        internal static void Awake(MonoBehaviour behaviour)
        {
            if (behaviour.awoken) return;
            behaviour.awoken = true;
            Call(behaviour, "Awake");
        }

        internal static void AwakeHierarchy(GameObject root)
        {
            if (!root.activeInHierarchy) return;
            foreach (MonoBehaviour behaviour in root.components.OfType<MonoBehaviour>().ToArray()) Awake(behaviour);
            foreach (Transform child in root.transform.children.ToArray()) AwakeHierarchy(child.gameObject);
        }

        /// <summary>A method of the class or its bases, public or not, with that many parameters.</summary>
        internal static MethodInfo FindMethod(Type type, string name, int parameterCount)
        {
            if (methods.TryGetValue((type, name, parameterCount), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameterCount);
            methods[(type, name, parameterCount)] = found;
            return found;
        }

        /// <summary>An exception in a script is printed and the frame goes on, as in Unity.</summary>
        internal static void Invoke(object target, MethodInfo method, object[] arguments)
        {
            try { method.Invoke(target, arguments); }
            catch (TargetInvocationException e) { Report(e.InnerException, target.GetType().Name + "." + method.Name); }
        }

        /// <summary>An exception that repeats is printed once a scene, as Unity's console collapses it.</summary>
        internal static void Report(Exception e, string where)
        {
            string message = e.GetType().Name + ": " + e.Message + " (in " + where + ")";
            if (reported.Add(message)) Out.WriteLine(message);
        }

        /// <summary>Runs a coroutine to its next yield: null waits a frame, WaitForSeconds scaled time.</summary>
        internal static void Step(Coroutine coroutine)
        {
            coroutine.lastFrame = frameCount;
            bool more;
            try { more = coroutine.routine.MoveNext(); }
            catch (Exception e)
            {
                Report(e, coroutine.owner.GetType().Name + " coroutine");
                more = false;
            }
            if (!more)
            {
                routines.Remove(coroutine);
                return;
            }
            coroutine.resumeAt = time + (coroutine.routine.Current is WaitForSeconds wait ? wait.seconds : 0);
        }

        static void UpdateVisibility()
        {
            // Visibility is judged only against Camera.main's orthographic rectangle, in x and y.
            // In Unity any camera, the Scene view's included, can make a renderer visible.
            Camera camera = Camera.main;
            Rect view = camera ? camera.ViewRect() : new Rect();
            foreach (GameObject o in objects.ToArray())
                foreach (Renderer renderer in o.components.OfType<Renderer>().ToArray())
                {
                    Bounds b = renderer.bounds;
                    bool visible = camera && renderer.enabled && o.activeInHierarchy && !renderer.destroyed
                        && b.max.x >= view.x && b.min.x <= view.x + view.width && b.max.y >= view.y && b.min.y <= view.y + view.height;
                    if (visible == renderer.wasVisible) continue;
                    renderer.wasVisible = visible;
                    foreach (MonoBehaviour behaviour in o.components.OfType<MonoBehaviour>().ToArray())
                        Call(behaviour, visible ? "OnBecameVisible" : "OnBecameInvisible");
                }
        }

        /// <summary>
        /// Queued objects and components are flagged and dropped without OnDisable or OnDestroy
        /// messages. Unity sends OnDestroy before it removes them.
        /// </summary>
        static void DestroyQueued()
        {
            foreach (Object target in destroyQueue.ToArray())
            {
                if (target is GameObject o)
                {
                    o.transform.parent = null;
                    DestroyTree(o);
                }
                else if (target is Component component)
                {
                    component.destroyed = true;
                    component.gameObject.components.Remove(component);
                }
            }
            destroyQueue.Clear();
            objects.RemoveAll(o => o.destroyed);
        }

        static void DestroyTree(GameObject o)
        {
            o.destroyed = true;
            foreach (Component component in o.components) component.destroyed = true;
            foreach (Transform child in o.transform.children) DestroyTree(child.gameObject);
        }

        /// <summary>
        /// Instantiate: copies the object, its children and components into the scene. Public fields
        /// of the game's scripts and the stand-in components' state are copied, arrays and lists
        /// anew, and references into the copied hierarchy point at the copies. Awake runs at once on
        /// an active copy.
        /// </summary>
        internal static GameObject Clone(GameObject original)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(original, null, copies);
            foreach (KeyValuePair<Object, Object> pair in copies)
                if (pair.Key is Component source && !(source is Transform)) CopyFields(source, (Component)pair.Value, copies);
            copy.name = original.name + "(Clone)";
            if (!building) AwakeHierarchy(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(source.name, true) { tag = source.tag, active = source.active };
            copies[source] = copy;
            copies[source.transform] = copy.transform;
            copy.transform.position = source.transform.position;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.rotation = source.transform.rotation;
            copy.transform.parent = parent;
            foreach (Component component in source.components.Where(c => !(c is Transform)))
            {
                Component copied = (Component)Activator.CreateInstance(component.GetType(), true);
                copied.gameObject = copy;
                copy.components.Add(copied);
                copies[component] = copied;
            }
            foreach (Transform child in source.transform.children.ToArray()) CopyTree(child.gameObject, copy.transform, copies);
            return copy;
        }

        static void CopyFields(Component source, Component copy, Dictionary<Object, Object> copies)
        {
            for (Type t = source.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo field in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    bool engineState = t.Assembly == typeof(Engine).Assembly;
                    // Only public fields of the game's scripts are copied, so a private field
                    // marked SerializeField keeps its default in the copy, whereas Unity's
                    // Instantiate copies it. A public field of a type Unity does not serialize,
                    // such as a Dictionary, is shared with the original here. Unity's copy would
                    // leave it as the initializer made it.
                    if (field.IsNotSerialized || field.IsInitOnly || !(field.IsPublic || engineState)) continue;
                    field.SetValue(copy, CopyValue(field.GetValue(source), copies));
                }
        }

        static object CopyValue(object value, Dictionary<Object, Object> copies)
        {
            if (value is Object reference) return copies.TryGetValue(reference, out Object copied) ? copied : reference;
            if (value is Array array)
            {
                Array copiedArray = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copiedArray.SetValue(CopyValue(array.GetValue(i), copies), i);
                return copiedArray;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copiedList = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copiedList.Add(CopyValue(item, copies));
                return copiedList;
            }
            return value;
        }
    }

    public static class Time
    {
        public static float timeScale = 1;

        /// <summary>timeScale divided by the target frame rate, else by 30.</summary>
        public static float deltaTime => timeScale / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30);
        public static float time => (float)Engine.time;
        public static int frameCount => Engine.frameCount;
    }

    public enum KeyCode
    {
        /// <summary>
        /// Only Escape is defined. Unity's KeyCode has a member for every key, with Escape also 27.
        /// </summary>
        Escape = 27
    }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
    }

    /// <summary>This frame's input, as the player sets it.</summary>
    public static class Input
    {
        internal static Vector3 mouse;
        internal static bool down;
        internal static bool held;
        internal static bool up;
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static Touch[] touchList = new Touch[0];

        public static Vector3 mousePosition => mouse;
        /// <summary>
        /// Only the left button, 0, is tracked, so buttons 1 and 2 always read false here, where
        /// Unity reports them.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
        public static Touch[] touches => touchList;
        public static int touchCount => touchList.Length;
        public static Touch GetTouch(int index) => touchList[index];
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1024;
        public static int height { get; private set; } = 768;

        /// <summary>
        /// fullscreen is ignored and only the reported size changes, where Unity also switches the
        /// window mode.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class Application
    {
        public static int targetFrameRate = -1;

        /// <summary>Loads the scene at the end of the frame.</summary>
        public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);

        /// <summary>
        /// Only a line is printed and QuitRequested set. RunFrame keeps working if it is called
        /// again, whereas a Unity player exits.
        /// </summary>
        public static void Quit()
        {
            Engine.Out.WriteLine("application quit");
            Engine.QuitRequested = true;
        }

        /// <summary>
        /// No browser opens; the URL is only printed, where Unity hands it to the system.
        /// </summary>
        public static void OpenURL(string url) => Engine.Out.WriteLine("open url: " + url);

        /// <summary>Writes a blank PNG the size of the screen times superSize.</summary>
        public static void CaptureScreenshot(string filename, int superSize)
        {
            int width = Screen.width * Math.Max(1, superSize), height = Screen.height * Math.Max(1, superSize);
            byte[] rows = new byte[(width * 4 + 1) * height];
            MemoryStream compressed = new MemoryStream();
            using (ZLibStream zlib = new ZLibStream(compressed, CompressionLevel.Fastest, true)) zlib.Write(rows, 0, rows.Length);
            using (FileStream file = File.Create(filename))
            {
                file.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
                byte[] header = new byte[13];
                WriteBigEndian(header, 0, (uint)width);
                WriteBigEndian(header, 4, (uint)height);
                header[8] = 8;
                header[9] = 6;
                WriteChunk(file, "IHDR", header);
                WriteChunk(file, "IDAT", compressed.ToArray());
                WriteChunk(file, "IEND", new byte[0]);
            }
            Engine.Out.WriteLine("screenshot written: " + filename);
        }

        static void WriteChunk(Stream stream, string type, byte[] data)
        {
            byte[] chunk = new byte[data.Length + 12];
            WriteBigEndian(chunk, 0, (uint)data.Length);
            for (int i = 0; i < 4; i++) chunk[4 + i] = (byte)type[i];
            data.CopyTo(chunk, 8);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < data.Length + 8; i++)
            {
                crc ^= chunk[i];
                for (int bit = 0; bit < 8; bit++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            WriteBigEndian(chunk, data.Length + 8, ~crc);
            stream.Write(chunk, 0, chunk.Length);
        }

        static void WriteBigEndian(byte[] buffer, int offset, uint value)
        {
            for (int i = 0; i < 4; i++) buffer[offset + i] = (byte)(value >> (24 - 8 * i));
        }
    }

    /// <summary>
    /// Saved in a plain text file, one key=value a line, read at start. Its path is the
    /// PLAYERPREFS_FILE environment variable, else playerprefs.txt in the working folder.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values = new Dictionary<string, string>();

        static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";

        internal static void Load()
        {
            values = new Dictionary<string, string>();
            if (!File.Exists(FilePath)) return;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                int equals = line.IndexOf('=');
                if (equals > 0) values[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
            }
        }

        /// <summary>A missing key, or one that holds no whole number, reads 0.</summary>
        public static int GetInt(string key) => values.TryGetValue(key, out string value) && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int number) ? number : 0;

        public static string GetString(string key) => values.TryGetValue(key, out string value) ? value : "";

        public static void SetInt(string key, int value) => values[key] = value.ToString(CultureInfo.InvariantCulture);

        public static void SetString(string key, string value) => values[key] = value;

        /// <summary>
        /// Values reach the file only when Save is called. Unity also writes them when the
        /// application quits, which Quit here does not do.
        /// </summary>
        public static void Save() => File.WriteAllLines(FilePath, values.Select(pair => pair.Key + "=" + pair.Value));
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads the scene at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
    }
}
