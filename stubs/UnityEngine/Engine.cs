// Stand-in for the Unity engine: the host's side of it. Scenes are built by builders the host
// registers by name; Frame runs one frame of the lifecycle, fixed steps, invokes and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs Unity's lifecycle methods by name through reflection, in place of Unity's player loop.
    /// OnDestroy is never called. Of the trigger and mouse messages, only trigger enters and mouse
    /// down and up are sent, with no stay, exit, drag or hover.
    /// </summary>
    public static class Engine
    {
        public const float FixedStep = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static readonly HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();

        class Invocation { public MonoBehaviour target; public string method; public float time; }
        class Routine { public MonoBehaviour owner; public IEnumerator body; public float resumeAt; }
        static readonly List<Invocation> invocations = new List<Invocation>();
        static readonly List<Routine> routines = new List<Routine>();

        internal static bool building;
        static string pendingLevel;
        internal static AsyncOperation pendingAsync;
        static float fixedTime;
        static GameObject mouseTarget;

        /// <summary>Set by Application.Quit: the host's loop ends.</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>Everything the engine prints (logs, scene loads, URLs, sounds) goes through here.</summary>
        public static event Action<string> Printed;

        public static void Print(string line)
        {
            Console.WriteLine(line);
            if (Printed != null) Printed(line);
        }

        public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

        public static void RegisterScene(string name, Action builder) { scenes[name] = builder; }

        internal static bool HasScene(string name) { return scenes.ContainsKey(name); }

        /// <summary>Drops every object, timer and input, as a new run of the engine would start.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) DestroyNow(go);
            objects.Clear(); behaviours.Clear(); toDestroy.Clear(); invocations.Clear(); routines.Clear(); overlaps.Clear();
            pendingLevel = null; pendingAsync = null; fixedTime = 0; mouseTarget = null; QuitRequested = false;
            Time.Reset();
            Input.Reset();
            GUILayout.Reset();
            Application.loadedLevelName = "";
        }

        /// <summary>
        /// No OnLevelWasLoaded message follows the build, as Unity sends after a load.
        /// </summary>
        public static void LoadLevel(string name)
        {
            pendingLevel = null; pendingAsync = null;
            Print("[scene] " + name);
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && !Kept(go)) DestroyNow(go);
            Application.loadedLevelName = name;
            int first = objects.Count;
            building = true;
            try { scenes[name](); }
            finally { building = false; }
            foreach (GameObject go in objects.GetRange(first, objects.Count - first))
                if (go.activeInHierarchy) Activate(go);
        }

        static bool Kept(GameObject go)
        {
            for (Transform t = go.transform; t != null; t = t.parent)
                if (t.gameObject.keepOnLoad) return true;
            return false;
        }

        internal static void RequestLevel(string name)
        {
            if (!HasScene(name)) { Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings."); return; }
            pendingLevel = name;
        }

        /// <summary>One frame of dt real seconds; input for it is set beforehand through Input.</summary>
        public static void Frame(float dt)
        {
            Input.BeginFrame();
            Time.Advance(dt);
            // An async load completes after half a second of frames, whatever the scene, because
            // progress rises by twice each frame's dt. Unity's progress follows the actual
            // loading.
            if (pendingAsync != null) pendingAsync.progress = Mathf.Min(1, pendingAsync.progress + dt * 2);
            RunStarts();
            float step = Time.deltaTime;
            fixedTime += step;
            while (fixedTime >= FixedStep)
            {
                fixedTime -= FixedStep;
                Time.deltaTime = FixedStep;
                ForEachRunning("FixedUpdate");
                CheckTriggers();
            }
            Time.deltaTime = step;
            MouseEvents();
            ForEachRunning("Update");
            RunInvokes();
            RunRoutines();
            GUILayout.Begin();
            // OnGUI runs once per frame here, where Unity calls it for each GUI event, at least
            // layout and repaint.
            ForEachRunning("OnGUI");
            GUILayout.End();
            foreach (Object o in toDestroy.ToArray()) DestroyNow(o);
            toDestroy.Clear();
            behaviours.RemoveAll(b => b.destroyed);
            objects.RemoveAll(g => g.destroyed);
            Input.EndFrame();
            if (pendingAsync != null && pendingAsync.progress >= 1) pendingLevel = pendingAsync.level;
            if (pendingLevel != null) LoadLevel(pendingLevel);
        }

        /// <summary>The game going to the background and back.</summary>
        public static void ApplicationPause(bool pause)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (!b.destroyed && b.gameObject.activeInHierarchy) Call(b, "OnApplicationPause", pause, true);
        }

        static void RunStarts()
        {
            for (int i = 0; i < behaviours.Count; i++)
            {
                MonoBehaviour b = behaviours[i];
                if (b.started || b.destroyed || !b.enabled || !b.gameObject.activeInHierarchy) continue;
                b.started = true;
                object result = Call(b, "Start");
                if (result is IEnumerator) StartCoroutine(b, (IEnumerator)result);
            }
        }

        static void ForEachRunning(string method)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.started && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy) Call(b, method);
        }

        static void MouseEvents()
        {
            if (Input.GetMouseButtonDown(0))
            {
                mouseTarget = ObjectUnderPointer();
                if (mouseTarget) Send(mouseTarget, "OnMouseDown", null, SendMessageOptions.DontRequireReceiver);
            }
            else if (Input.GetMouseButtonUp(0) && mouseTarget)
            {
                Send(mouseTarget, "OnMouseUp", null, SendMessageOptions.DontRequireReceiver);
                mouseTarget = null;
            }
        }

        static GameObject ObjectUnderPointer()
        {
            for (int i = objects.Count - 1; i >= 0; i--)
            {
                GUITexture g = objects[i].GetComponent<GUITexture>();
                if (g && g.enabled && objects[i].activeInHierarchy && g.HitTest(Input.mousePosition)) return objects[i];
            }
            RaycastHit hit;
            if (Camera.main && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 1000)) return hit.collider.gameObject;
            return null;
        }

        /// <summary>
        /// Overlapping bounds alone raise OnTriggerEnter here, while Unity also needs a Rigidbody
        /// on one side.
        /// </summary>
        static void CheckTriggers()
        {
            var live = new List<Collider>();
            foreach (GameObject go in objects)
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is Collider && !c.destroyed && ((Collider)c).enabled) live.Add((Collider)c);
            var now = new HashSet<(Collider, Collider)>();
            foreach (Collider trigger in live)
            {
                if (!trigger.isTrigger) continue;
                foreach (Collider other in live)
                {
                    if (other.isTrigger || !trigger.bounds.Intersects(other.bounds)) continue;
                    now.Add((trigger, other));
                    if (overlaps.Contains((trigger, other))) continue;
                    Send(trigger.gameObject, "OnTriggerEnter", other, SendMessageOptions.DontRequireReceiver);
                    Send(other.gameObject, "OnTriggerEnter", trigger, SendMessageOptions.DontRequireReceiver);
                }
            }
            overlaps.Clear();
            overlaps.UnionWith(now);
        }

        internal static void Added(MonoBehaviour b)
        {
            behaviours.Add(b);
            if (!building && b.gameObject.activeInHierarchy) Wake(b);
        }

        static void Wake(MonoBehaviour b)
        {
            if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
            if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
        }

        /// <summary>Awake and OnEnable on an object and its children that just became active.</summary>
        static void Activate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour && !c.destroyed && go.activeInHierarchy) Wake((MonoBehaviour)c);
            foreach (Transform child in go.transform.GetChildren())
                if (child.gameObject.activeInHierarchy) Activate(child.gameObject);
        }

        static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour && ((MonoBehaviour)c).enabled && ((MonoBehaviour)c).awoken)
                {
                    routines.RemoveAll(r => r.owner == c);
                    Call((MonoBehaviour)c, "OnDisable");
                }
            foreach (Transform child in go.transform.GetChildren())
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (building) return;
            if (nowActive) Activate(go); else Deactivate(go);
        }

        internal static void DestroyLater(Object o) { if (!toDestroy.Contains(o)) toDestroy.Add(o); }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject)
            {
                var go = (GameObject)o;
                foreach (Transform child in go.transform.GetChildren()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray()) DestroyNow(c);
                if (go.transform.parent != null) go.transform.parent = null;
            }
            else if (o is Component)
            {
                var c = (Component)o;
                var b = c as MonoBehaviour;
                if (b != null && b.awoken && b.enabled && c.gameObject.activeInHierarchy) Call(b, "OnDisable");
                c.gameObject.components.Remove(c);
                invocations.RemoveAll(i => i.target == c);
                routines.RemoveAll(r => r.owner == c);
            }
            o.destroyed = true;
        }

        internal static void Invoke(MonoBehaviour target, string method, float delay)
        {
            invocations.Add(new Invocation { target = target, method = method, time = Time.time + delay });
        }

        internal static void CancelInvoke(MonoBehaviour target, string method)
        {
            invocations.RemoveAll(i => i.target == target && (method == null || i.method == method));
        }

        static void RunInvokes()
        {
            foreach (Invocation i in invocations.ToArray())
            {
                if (i.time > Time.time || !invocations.Contains(i)) continue;
                invocations.Remove(i);
                if (!i.target.destroyed) Call(i.target, i.method);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            if (Step(r)) routines.Add(r);
            // The returned Coroutine is a fresh object with no link to the routine, so yielding it
            // does not wait for the routine as in Unity.
            return new Coroutine();
        }

        static bool Step(Routine r)
        {
            try
            {
                if (!r.body.MoveNext()) return false;
            }
            catch (Exception e) { Debug.LogException(e); return false; }
            // Only WaitForSeconds delays a routine. Any other yielded value, including a nested
            // coroutine or IEnumerator, resumes it next frame, where Unity waits for those to
            // finish.
            var wait = r.body.Current as WaitForSeconds;
            r.resumeAt = Time.time + (wait != null ? wait.seconds : 0);
            return true;
        }

        static void RunRoutines()
        {
            foreach (Routine r in routines.ToArray())
            {
                if (r.resumeAt > Time.time || !routines.Contains(r)) continue;
                if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy || !Step(r)) routines.Remove(r);
            }
        }

        internal static void Send(GameObject go, string method, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour && !c.destroyed && Find(c.GetType(), method) != null)
                {
                    received = true;
                    Call((MonoBehaviour)c, method, value, true);
                }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + method + " has no receiver!");
        }

        internal static object Call(MonoBehaviour b, string method) { return Call(b, method, null, false); }

        /// <summary>Calls a method by name whatever its access, with the value when it takes one.</summary>
        internal static object Call(MonoBehaviour b, string method, object value, bool hasValue)
        {
            MethodInfo m = Find(b.GetType(), method);
            if (m == null) return null;
            try
            {
                return m.Invoke(b, m.GetParameters().Length == 1 ? new[] { value } : null);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            catch (ArgumentException e) { Debug.LogException(e); }
            return null;
        }

        static MethodInfo Find(Type type, string method)
        {
            string key = type.FullName + "." + method;
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == method && m.GetParameters().Length <= 1) { found = m; break; }
            methods[key] = found;
            return found;
        }
    }
}
