// The player loop of the engine stand-in: object registry, Awake/OnEnable/Start/Update, coroutines,
// Invoke and SendMessage by name, scene loading and application focus. Time is simulated: each frame
// is FrameTime long, so runs and tests repeat.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 30f;
        internal static readonly List<Transform> roots = new List<Transform>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour target, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        internal static string pendingScene;
        internal static string sceneName = "";
        public static string SceneName => sceneName;
        internal static int frameCount;
        internal static float time;

        /// <summary>Runs every [RuntimeInitializeOnLoadMethod] of the game, as Unity does at launch.</summary>
        public static void Boot()
        {
            // Every such method runs here at once in reflection order, whatever load type its
            // attribute names; Unity runs them before or after the first scene loads, by that
            // type.
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies().Where(a => a.GetReferencedAssemblies().Any(n => n.Name == "UnityEngine")))
            {
                Type[] all;
                try { all = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { all = e.Types.Where(t => t != null).ToArray(); }
                foreach (var t in all)
                    foreach (var m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>() != null) Invoke(m, null, null);
            }
        }

        /// <summary>Drops every object, coroutine and pending call, and restarts the clock (tests start clean).</summary>
        public static void Reset()
        {
            foreach (var root in roots.ToList()) Destroy(root.gameObject);
            roots.Clear(); coroutines.Clear(); invokes.Clear();
            pendingScene = null; sceneName = ""; frameCount = 0; time = 0;
            // A fixed seed makes every reset give the same random numbers, unlike Unity, whose
            // Random starts from a different state at each launch.
            Random.rng = new System.Random(7);
            Input.Clear();
            SceneManager.Reset();
            Debug.errors.Clear();
            Application.openedURLs.Clear();
            Application.quitRequested = false;
            Handheld.vibrations = 0;
            AudioSource.oneShots.Clear();
        }

        public static void Run(float seconds)
        {
            for (int i = 0, n = Math.Max(1, (int)Math.Round(seconds / FrameTime)); i < n; i++) Step();
        }

        public static void Step()
        {
            frameCount++;
            time += FrameTime;
            Input.BeginFrame();
            if (pendingScene != null) LoadSceneNow();
            var live = AllComponents().OfType<MonoBehaviour>().ToList();
            foreach (var b in live)
                if (!b.started && b.awoken && b.isActiveAndEnabled && !b.destroyed) { b.started = true; Call(b, "Start"); }
            foreach (var b in live)
                if (b.started && b.isActiveAndEnabled && !b.destroyed) Call(b, "Update");
            foreach (var inv in invokes.Where(i => i.at <= time).ToList())
            {
                invokes.Remove(inv);
                if (!inv.target.destroyed) Call(inv.target, inv.method);
            }
            ResumeCoroutines(false);
            ResumeCoroutines(true);
            Input.EndFrame();
        }

        public static IEnumerable<GameObject> AllObjects()
        {
            foreach (var root in roots.ToList())
                foreach (var go in Tree(root.gameObject)) yield return go;
        }
        static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (var child in go.transform.children.ToList())
                foreach (var g in Tree(child.gameObject)) yield return g;
        }
        /// <summary>The CanvasGroups on a component's object and above it, which fade it and stop its input.</summary>
        public static IEnumerable<CanvasGroup> Groups(Component c)
        {
            for (Transform t = c.transform; t != null; t = t.parent)
                foreach (var g in t.gameObject.GetComponents<CanvasGroup>()) yield return g;
        }

        /// <summary>
        /// Why a touch on a component's object would not reach it, or null when it would: the object inactive,
        /// a CanvasGroup above it at alpha 0 or blocking no raycasts, or, as Unity's raycast takes the frontmost
        /// graphic, a screen-sized raycast target drawn after it (later in the hierarchy; what is kept across
        /// scene loads draws over the scene), such as a popup's dim background or a notice.
        /// </summary>
        public static string Untouchable(Component c)
        {
            if (!c.gameObject.activeInHierarchy) return "not active";
            if (Groups(c).Any(g => g.alpha == 0 || !g.blocksRaycasts)) return "hidden by its group";
            var drawn = roots.Where(r => InScene(r.gameObject)).Concat(roots.Where(r => !InScene(r.gameObject))).SelectMany(r => Tree(r.gameObject)).ToList();
            var own = Tree(c.gameObject).ToList();
            // Only graphics at least screen-sized count as cover, whereas Unity's raycast tests
            // the touch point against each graphic's own rectangle, so a smaller overlay in front
            // is not reported.
            var cover = drawn.Skip(drawn.IndexOf(c.gameObject) + 1).LastOrDefault(go => !own.Contains(go) && go.activeInHierarchy
                && go.transform is RectTransform r && r.sizeDelta.x >= Screen.width && r.sizeDelta.y >= Screen.height
                && go.GetComponents<UI.Graphic>().Any(g => g.enabled && g.raycastTarget && Groups(g).All(cg => cg.blocksRaycasts)));
            if (cover == null) return null;
            string path = cover.name;
            for (Transform t = cover.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
            return "covered by " + path;
        }

        /// <summary>Whether an object belongs to the loaded scene, not to what is kept across scene loads.</summary>
        public static bool InScene(GameObject go) => !go.transform.root.gameObject.keepOnLoad;

        public static IEnumerable<Component> AllComponents() => AllObjects().SelectMany(g => g.components.ToList()).Where(c => !c.destroyed);

        public static Type FindType(string name)
        {
            if (types.TryGetValue(name, out var t)) return t;
            foreach (var full in new[] { name, "UnityEngine." + name, "UnityEngine.UI." + name, "TMPro." + name })
                foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
                    if (t == null) t = asm.GetType(full);
            return types[name] = t;
        }

        // ---- activation and destruction ----

        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            if (go.isAsset) return;
            foreach (var g in Tree(go).ToList())
            {
                if (g.activeInHierarchy != nowActive) continue;
                foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
                {
                    if (nowActive) Awaken(mb);
                    else
                    {
                        if (mb.awoken && mb.enabled) Call(mb, "OnDisable");
                        StopCoroutines(mb, null);
                    }
                }
            }
        }

        internal static void Awaken(MonoBehaviour mb)
        {
            if (mb.destroyed || !mb.gameObject.activeInHierarchy) return;
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
        }

        internal static void Destroy(GameObject go)
        {
            if (go.destroyed) return;
            if (go.activeInHierarchy)
            {
                go.active = false;
                ActivationChanged(go, false);
            }
            go.transform.Siblings.Remove(go.transform);
            foreach (var g in Tree(go).ToList())
            {
                foreach (var c in g.components) { c.destroyed = true; if (c is MonoBehaviour mb) StopCoroutines(mb, null); }
                g.destroyed = true;
            }
        }

        internal static void RemoveComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb)
            {
                if (mb.awoken && mb.isActiveAndEnabled) Call(mb, "OnDisable");
                StopCoroutines(mb, null);
            }
            c.destroyed = true;
            c.gameObject.components.Remove(c);
        }

        // ---- scenes ----

        static void LoadSceneNow()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (var root in roots.ToList())
                if (!root.gameObject.keepOnLoad) Destroy(root.gameObject);
            sceneName = name;
            // Unity would load the scene's saved objects; here the scene is one object named after
            // it, given the component whose type has the scene's name when FindType finds one.
            var scene = new GameObject(name);
            Type t = FindType(name);
            if (t != null) scene.AddComponent(t);
            SceneManager.RaiseLoaded(new Scene(name));
        }

        // ---- messages ----

        internal static MethodInfo FindMethod(Type type, string name, int paramCount)
        {
            var key = (type, name, paramCount);
            if (methods.TryGetValue(key, out var m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(x => x.Name == name && (paramCount < 0 || x.GetParameters().Length == paramCount));
            return methods[key] = m;
        }

        /// <summary>Calls a message by name if the component has it; an IEnumerator result runs as a coroutine.</summary>
        internal static void Call(MonoBehaviour mb, string name, params object[] args)
        {
            var m = FindMethod(mb.GetType(), name, args.Length);
            if (m != null) Invoke(m, mb, args);
        }

        internal static object Invoke(MethodInfo m, object target, object[] args)
        {
            try
            {
                object result = m.Invoke(target, args);
                // Only a Start that returns IEnumerator becomes a coroutine here; other messages'
                // enumerators are returned unrun, whereas Unity also runs collision and trigger
                // messages as coroutines.
                if (result is IEnumerator e && target is MonoBehaviour mb && m.ReturnType == typeof(IEnumerator) && m.Name == "Start") StartCoroutine(mb, e);
                return result;
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static void SendMessage(GameObject go, string name, object value)
        {
            bool received = false;
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                var m = FindMethod(mb.GetType(), name, value == null ? 0 : 1) ?? FindMethod(mb.GetType(), name, value == null ? 1 : 0);
                if (m == null) continue;
                received = true;
                Invoke(m, mb, m.GetParameters().Length == 0 ? new object[0] : new[] { value });
            }
            if (!received) Debug.LogError($"SendMessage {name} has no receiver on {go.name}");
        }

        /// <summary>The app leaves and comes back (pause, then resume), as a phone sends it.</summary>
        public static void Focus(bool focus)
        {
            foreach (var mb in AllComponents().OfType<MonoBehaviour>().Where(b => b.isActiveAndEnabled).ToList())
            {
                Call(mb, "OnApplicationPause", !focus);
                Call(mb, "OnApplicationFocus", focus);
            }
        }

        internal static void Invoke(MonoBehaviour mb, string name, float delay) => invokes.Add((mb, name, time + delay));

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName = null)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the game object '{owner.name}' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, methodName = methodName };
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutine(Coroutine co)
        {
            if (co != null) co.done = true;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string methodName)
        {
            foreach (var co in coroutines)
                if (co.owner == (object)owner && (methodName == null || co.methodName == methodName)) co.done = true;
        }

        static readonly object endOfFrame = new object();

        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                var top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.done = true; break; }
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) co.done = true;
                    continue;
                }
                object y = top.Current;
                co.waitFor = null;
                co.resumeAt = float.MaxValue;
                switch (y)
                {
                    case WaitForSeconds w: co.resumeAt = time + w.seconds; return;
                    case WaitForEndOfFrame _: co.waitFor = endOfFrame; return;
                    case Coroutine c: if (c.done) continue; co.waitFor = c; return;
                    case IEnumerator e: co.stack.Push(e); continue;
                    case WWW www: if (www.isDone) continue; co.waitFor = www; return;
                    default: co.resumeAt = time; return;
                }
            }
            coroutines.Remove(co);
        }

        static void ResumeCoroutines(bool atEndOfFrame)
        {
            foreach (var co in coroutines.ToList())
            {
                if (co.done || co.owner.destroyed) { co.done = true; coroutines.Remove(co); continue; }
                bool ready = atEndOfFrame ? co.waitFor == endOfFrame
                    : co.waitFor is Coroutine c ? c.done
                    : co.waitFor is WWW w ? w.isDone
                    : co.waitFor == null && co.resumeAt < time;
                if (ready) Advance(co);
            }
        }
    }
}
