// Stand-in for the Unity engine's runtime: the scene list and frame loop (Engine, which the host
// drives), Application, Time, Input, Screen, Physics, PlayerPrefs, Resources, Debug, GUI, Gizmos and
// the Android bridge. What the engine would show or play is recorded and printed as plain lines.
using System;
using System.Buffers.Binary;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Not part of Unity: the host's side of the engine. The host registers a builder per
    /// scene, runs frames and reads what was printed and drawn.</summary>
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        public static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string name, Action build)>();
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static readonly List<string> log = new List<string>();
        public static readonly List<string> drawn = new List<string>();
        internal static bool building;
        internal static int pendingLevel = -1;
        static readonly List<Routine> routines = new List<Routine>();

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public float wait;
        }

        public static void Print(string line)
        {
            log.Add(line);
            Console.WriteLine(line);
        }

        /// <summary>One frame: Start, Update, coroutines, OnGUI, then a pending level load.</summary>
        public static void Frame()
        {
            // Each frame here is a fixed step of 0.02 times timeScale, whereas Unity's deltaTime
            // is the measured length of the last frame.
            Time.deltaTime = FrameTime * Time.timeScale;
            var due = routines.ToList();
            foreach (var script in Live().Where(s => !s.started))
            {
                script.started = true;
                Call(script, "Start");
            }
            // Only Start, Update and OnGUI are called here, and OnGUI only once a frame. Unity
            // also calls FixedUpdate and LateUpdate, and calls OnGUI once per GUI event.
            foreach (var script in Live().Where(s => s.started)) Call(script, "Update");
            // Coroutines keep stepping whatever state their owner is in, whereas Unity stops the
            // coroutines of an object that is deactivated or destroyed.
            foreach (var routine in due)
            {
                routine.wait -= Time.deltaTime;
                if (routine.wait <= 0.0001f) Step(routine);
            }
            drawn.Clear();
            foreach (var script in Live())
            {
                GUIUtility.angle = 0f;
                Call(script, "OnGUI");
            }
            Input.Clear();
            if (pendingLevel >= 0) LoadNow();
        }

        /// <summary>Runs OnDrawGizmos on the scripts of active objects and returns the lines drawn.</summary>
        public static List<string> DrawGizmos()
        {
            Gizmos.lines.Clear();
            foreach (var script in Scripts())
                Call(script, "OnDrawGizmos");
            return Gizmos.lines;
        }

        /// <summary>The scripts on active objects.</summary>
        static List<MonoBehaviour> Scripts()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        static List<MonoBehaviour> Live()
        {
            return Scripts().Where(s => s.enabled).ToList();
        }

        static void LoadNow()
        {
            int index = pendingLevel;
            pendingLevel = -1;
            objects.Clear();
            routines.Clear();
            Application.loadedLevel = index;
            building = true;
            try { scenes[index].build(); }
            finally { building = false; }
            Print("scene " + index + " loaded");
            foreach (var script in Scripts())
                Awake(script);
        }

        internal static void Awake(MonoBehaviour script)
        {
            if (script.awoken) return;
            script.awoken = true;
            Call(script, "Awake");
        }

        internal static void StartCoroutine(MonoBehaviour owner, string methodName)
        {
            var routine = new Routine { owner = owner, steps = (IEnumerator)Call(owner, methodName) };
            if (routine.steps == null) return;
            routines.Add(routine);
            Step(routine);
        }

        static void Step(Routine routine)
        {
            bool more;
            try { more = routine.steps.MoveNext(); }
            catch (Exception e) { Error(e, routine.owner); more = false; }
            if (!more) { routines.Remove(routine); return; }
            // Only WaitForSeconds delays a coroutine here; anything else yielded resumes it the
            // next frame. Unity gives other yield instructions, such as WaitForEndOfFrame or a
            // yielded coroutine, their own timing.
            var wait = routine.steps.Current as WaitForSeconds;
            routine.wait = wait == null ? 0f : wait.seconds;
        }

        /// <summary>A script's own method by name, private ones and those of its base classes too,
        /// taking at most <paramref name="arguments"/> parameters.</summary>
        internal static MethodInfo Method(Type type, string name, int arguments)
        {
            for (; type != null && type != typeof(MonoBehaviour); type = type.BaseType)
            {
                var method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= arguments);
                if (method != null) return method;
            }
            return null;
        }

        /// <summary>Calls a script's method as the engine does: an exception is printed, not thrown.</summary>
        internal static object Call(MonoBehaviour script, string name, object argument = null)
        {
            var method = Method(script.GetType(), name, argument == null ? 0 : 1);
            if (method == null) return null;
            try
            {
                var parameters = method.GetParameters();
                var arguments = parameters.Select(p => argument is string text && p.ParameterType != typeof(string)
                    ? Convert.ChangeType(text, p.ParameterType, CultureInfo.InvariantCulture) : argument).ToArray();
                return method.Invoke(script, arguments);
            }
            catch (Exception e)
            {
                Error(e is TargetInvocationException ? e.InnerException : e, script);
                return null;
            }
        }

        static void Error(Exception e, MonoBehaviour script)
        {
            Print("error: " + e.GetType().Name + ": " + e.Message + " in " + script.GetType().Name);
        }
    }

    public enum RuntimePlatform { OSXEditor, WindowsEditor, Android }

    public static class Application
    {
        public static RuntimePlatform platform;
        public static int loadedLevel;

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadLevel(int index)
        {
            if (Engine.scenes.ContainsKey(index)) Engine.pendingLevel = index;
            else Engine.Print("error: scene " + index + " couldn't be loaded: it is not in the build");
        }

        public static void LoadLevel(string name)
        {
            var found = Engine.scenes.Where(s => s.Value.name == name).Select(s => s.Key).DefaultIfEmpty(-1).First();
            if (found >= 0) Engine.pendingLevel = found;
            else Engine.Print("error: scene '" + name + "' couldn't be loaded: it is not in the build");
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime;
    }

    public enum KeyCode { Escape }

    public enum TouchPhase { Began, Moved, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
        public int fingerId;
    }

    /// <summary>The host sets the fields for one frame; the frame clears them, but the mouse stays where it is.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool mouseDown, mouseHeld, mouseUp;
        public static float horizontal;
        public static readonly List<KeyCode> keysUp = new List<KeyCode>();
        public static readonly List<Touch> touches = new List<Touch>();

        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButton(int button) { return button == 0 && (mouseDown || mouseHeld); }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
        public static float GetAxis(string axisName) { return axisName == "Horizontal" ? horizontal : 0f; }
        public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }

        internal static void Clear()
        {
            mouseDown = mouseHeld = mouseUp = false;
            horizontal = 0f;
            keysUp.Clear();
            touches.Clear();
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is fixed at 800 by 480, where Unity reports the device's real size, so
        /// Utils.getX and getY return their input unchanged.
        /// </summary>
        public static int width { get { return 800; } }
        public static int height { get { return 480; } }
    }

    /// <summary>A ray straight into the screen, along +z.</summary>
    public struct Ray
    {
        public Vector3 origin;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        /// <summary>The nearest enabled BoxCollider on an active object whose box holds the ray's x, y.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            // Only BoxColliders are tested, and the ray always runs along +z from its origin's x
            // and y. Unity's Raycast follows the ray's direction and tests every kind of collider.
            hitInfo = new RaycastHit { distance = float.MaxValue };
            foreach (var box in Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<BoxCollider>()))
            {
                Vector3 p = box.transform.position, s = box.transform.localScale;
                if (!box.enabled || Math.Abs(ray.origin.x - p.x) > s.x / 2 || Math.Abs(ray.origin.y - p.y) > s.y / 2 || p.z + s.z / 2 < ray.origin.z) continue;
                float distance = Math.Max(0f, p.z - s.z / 2 - ray.origin.z);
                if (distance < hitInfo.distance) hitInfo = new RaycastHit { collider = box, distance = distance };
            }
            return hitInfo.collider != null;
        }
    }

    /// <summary>Kept in memory, as a device holds them between runs.</summary>
    public static class PlayerPrefs
    {
        public static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key) { return values.TryGetValue(key, out var value) && value is int number ? number : 0; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static string GetString(string key) { return values.TryGetValue(key, out var value) && value is string text ? text : ""; }
        public static void SetString(string key, string value) { values[key] = value; }
    }

    public static class Resources
    {
        /// <summary>Reads Resources/NAME.png beside the program; the size comes from the PNG header.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            // The type argument is ignored: a Texture2D is built from a PNG file on disk. Unity
            // instead loads an asset of the requested type from the built Resources.
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
            if (!File.Exists(file)) return null;
            var header = File.ReadAllBytes(file);
            return new Texture2D
            {
                name = path,
                width = BinaryPrimitives.ReadInt32BigEndian(header.AsSpan(16)),
                height = BinaryPrimitives.ReadInt32BigEndian(header.AsSpan(20)),
            };
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Print(message == null ? "Null" : message.ToString()); }
    }

    public static class GUI
    {
        public static Color color;
        public static int depth;

        public static void DrawTexture(Rect position, Texture image)
        {
            // Nothing is actually drawn. Each call adds one text line, and GUI.color and GUI.depth
            // have no effect.
            Engine.drawn.Add("DrawTexture " + image.name + " " + position + " angle " + GUIUtility.angle.ToString(CultureInfo.InvariantCulture));
        }
    }

    public static class GUIUtility
    {
        /// <summary>The rotation of what OnGUI draws next; the frame sets it back to 0 before each OnGUI.</summary>
        internal static float angle;

        /// <summary>
        /// The pivot is ignored and only a running angle is kept for DrawTexture to print, whereas
        /// Unity rotates GUI.matrix about the pivot.
        /// </summary>
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint) { GUIUtility.angle += angle; }
    }

    public static class Gizmos
    {
        internal static readonly List<string> lines = new List<string>();

        public static void DrawLine(Vector3 from, Vector3 to) { lines.Add("line " + from + " -> " + to); }
    }

    /// <summary>The Java side is not here: each call is printed.</summary>
    public class AndroidJavaObject
    {
        protected readonly string className;

        public AndroidJavaObject(string className) { this.className = className; }

        public void Call(string methodName, params object[] args) { Engine.Print("android " + className + "." + methodName + "()"); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            // This returns a new object with the same class name, not the Java method's result as
            // in Unity. If T is not an AndroidJavaObject, the cast throws.
            return (T)(object)new AndroidJavaObject(className);
        }
    }
}
