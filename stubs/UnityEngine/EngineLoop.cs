// Stand-in for the Unity player's engine loop: keeps the scene's objects, sends the MonoBehaviour
// messages found by reflection, runs coroutines and frames of simulated time, destroys objects and
// loads scenes at the end of the frame. The player (stubs/UnityPlayer) drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Holds every object and component in static lists kept current by Register, Added and
    /// DestroyNow, and drives them through Frame. Each frame runs Start for components woken since
    /// the last one, sends the update messages and resumes waiting coroutines. At its end it
    /// destroys queued objects and loads the queued scene between BeginLoad and EndLoad, so the
    /// scene's components wake only after all of them are built. Unlike Unity's player, a frame
    /// always lasts FrameStep, and Reset lets a second run start in the same process.
    /// </summary>
    public static class EngineLoop
    {
        /// <summary> One frame of simulated time. </summary>
        public const float FrameStep = 1.0f / 60.0f;

        /// <summary> Builds the objects of a scene by name; set by the player. </summary>
        public static Action<string> SceneBuilder;

        /// <summary> Set by Application.Quit. </summary>
        public static bool QuitRequested { get; internal set; }

        private static readonly List<GameObject> _objects = new List<GameObject>();
        private static readonly List<Component> _components = new List<Component>();
        private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        private static readonly List<Object> _destroyQueue = new List<Object>();
        private static readonly Dictionary<(Type, string), MethodInfo> _methodCache = new Dictionary<(Type, string), MethodInfo>();
        private static List<Component> _loading;
        private static string _sceneToLoad;
        private static LoadSceneMode _sceneLoadMode;

        internal static void Register(GameObject inObject) => _objects.Add(inObject);

        internal static IEnumerable<GameObject> LiveObjects() => _objects.Where(go => !go._destroyed && !go.IsAsset);

        internal static IEnumerable<Object> LiveComponents(Type inType) =>
            _components.Where(c => inType.IsInstanceOfType(c) && !c._destroyed && c._gameObject.activeInHierarchy);

        /// <summary> The scene's root objects, in the order they were made. </summary>
        public static IEnumerable<GameObject> RootObjects => LiveObjects().Where(go => go.transform.parent == null).ToArray();

        #region Messages

        private static MethodInfo FindMethod(Type inType, string inName, int inArgCount)
        {
            if (_methodCache.TryGetValue((inType, inName + inArgCount), out var cached))
                return cached;
            MethodInfo found = null;
            for (var type = inType; found == null && type != null && type != typeof(Component); type = type.BaseType)
                found = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == inName && m.GetParameters().Length == inArgCount && !m.IsGenericMethod);
            return _methodCache[(inType, inName + inArgCount)] = found;
        }

        /// <summary> Calls the named message on the component if it has it; returns what it returned. </summary>
        internal static object Send(Component inComponent, string inName, object[] inArgs, bool inOnlyExact)
        {
            var method = FindMethod(inComponent.GetType(), inName, inArgs?.Length ?? 0);
            if (method == null && inArgs != null && !inOnlyExact)
            {
                method = FindMethod(inComponent.GetType(), inName, 0);
                inArgs = null;
            }
            if (method == null)
                return null;
            try
            {
                return method.Invoke(inComponent, inArgs);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
                return null;
            }
        }

        /// <summary> An exception thrown by the game's messages and coroutines: Unity logs it and goes on. </summary>
        private static void Report(Exception inException) => Console.Error.WriteLine(inException);

        /// <summary> Sends a message to every active, enabled component (e.g. OnApplicationPause). </summary>
        public static void Broadcast(string inName, params object[] inArgs)
        {
            foreach (var component in _components.ToArray())
            {
                if (IsActiveAndEnabled(component))
                    Send(component, inName, inArgs.Length == 0 ? null : inArgs, true);
            }
        }

        private static bool IsActiveAndEnabled(Component inComponent) =>
            !inComponent._destroyed && inComponent._gameObject.activeInHierarchy && (!(inComponent is Behaviour b) || b._enabled);

        #endregion

        #region Activation

        /// <summary> Objects made between BeginLoad and EndLoad wake only at EndLoad, as a scene's do once its fields are set. </summary>
        private static void BeginLoad() => _loading = new List<Component>();

        private static void EndLoad()
        {
            var loaded = _loading;
            _loading = null;
            foreach (var component in loaded)
                Activate(component);
        }

        internal static void Added(Component inComponent)
        {
            _components.Add(inComponent);
            if (_loading != null)
                _loading.Add(inComponent);
            else
                Activate(inComponent);
        }

        private static void Activate(Component inComponent)
        {
            if (inComponent._destroyed || !inComponent._gameObject.activeInHierarchy)
                return;
            if (!inComponent._awoken)
            {
                inComponent._awoken = true;
                Send(inComponent, "Awake", null, true);
            }
            if (inComponent is Behaviour behaviour && behaviour._enabled && !behaviour._onEnabled && inComponent._gameObject.activeInHierarchy)
            {
                behaviour._onEnabled = true;
                Send(inComponent, "OnEnable", null, true);
            }
        }

        private static void Deactivate(Component inComponent)
        {
            if (inComponent._onEnabled)
            {
                inComponent._onEnabled = false;
                Send(inComponent, "OnDisable", null, true);
            }
            if (inComponent is MonoBehaviour mono)
                StopCoroutines(mono, null);
        }

        /// <summary> Wakes or puts to sleep the object's tree after its active state or parent changed. </summary>
        internal static void HierarchyChanged(GameObject inObject, bool inWasActive)
        {
            bool isActive = inObject.activeInHierarchy;
            if (isActive == inWasActive || (_loading != null && isActive))
                return;
            foreach (var component in inObject.GetComponentsInChildren<Component>(false))
            {
                if (isActive)
                    Activate(component);
                else
                    Deactivate(component);
            }
        }

        internal static void EnabledChanged(Behaviour inBehaviour)
        {
            if (!inBehaviour._awoken || !inBehaviour._gameObject.activeInHierarchy)
                return;
            if (inBehaviour._enabled)
                Activate(inBehaviour);
            else if (inBehaviour._onEnabled)
            {
                inBehaviour._onEnabled = false;
                Send(inBehaviour, "OnDisable", null, true);
            }
        }

        #endregion

        #region Destroy

        internal static void Destroy(Object inObject)
        {
            if (!ReferenceEquals(inObject, null) && !_destroyQueue.Contains(inObject))
                _destroyQueue.Add(inObject);
        }

        internal static void DestroyNow(Object inObject)
        {
            if (ReferenceEquals(inObject, null) || inObject._destroyed)
                return;
            if (inObject is GameObject go)
            {
                foreach (Transform child in go.transform)
                    DestroyNow(child.gameObject);
                foreach (var component in go._components.ToArray())
                    DestroyComponent(component);
                go.transform.Detach();
                go._destroyed = true;
                _objects.Remove(go);
            }
            else if (inObject is Component component)
            {
                if (component is Transform)
                    DestroyNow(component.gameObject);
                else
                {
                    DestroyComponent(component);
                    component._gameObject._components.Remove(component);
                }
            }
            else
                inObject._destroyed = true;
        }

        private static void DestroyComponent(Component inComponent)
        {
            if (inComponent._destroyed)
                return;
            Deactivate(inComponent);
            if (inComponent._awoken)
                Send(inComponent, "OnDestroy", null, true);
            inComponent._destroyed = true;
            _components.Remove(inComponent);
        }

        #endregion

        #region Coroutines

        /// <summary>
        /// A coroutine starts here even when the owner's object is inactive, whereas Unity logs an
        /// error and does not start it.
        /// </summary>
        internal static Coroutine StartCoroutine(MonoBehaviour inOwner, IEnumerator inRoutine)
        {
            var coroutine = new Coroutine(inOwner, inRoutine);
            _coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        internal static void StopCoroutines(MonoBehaviour inOwner, object inWhich)
        {
            foreach (var coroutine in _coroutines.ToArray())
            {
                if (coroutine._owner == inOwner && (inWhich == null || inWhich == coroutine || inWhich == coroutine._root))
                    coroutine._done = true;
            }
            _coroutines.RemoveAll(c => c._done);
        }

        /// <summary> Runs the coroutine to its next yield and keeps what it waits for. </summary>
        private static void Step(Coroutine inCoroutine)
        {
            while (!inCoroutine._done)
            {
                var top = inCoroutine._stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Report(e);
                    inCoroutine._done = true;
                    break;
                }
                if (!more)
                {
                    inCoroutine._stack.Pop();
                    if (inCoroutine._stack.Count == 0)
                        inCoroutine._done = true;
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    inCoroutine._stack.Push(nested);
                    continue;
                }
                inCoroutine._waitFor = top.Current;
                inCoroutine._yieldFrame = Time.frameCount;
                inCoroutine._resumeTime = top.Current is WaitForSeconds wait ? Time.time + wait._seconds : 0.0f;
                return;
            }
            _coroutines.Remove(inCoroutine);
        }

        private static void ResumeCoroutines(bool inEndOfFrame)
        {
            foreach (var coroutine in _coroutines.ToArray())
            {
                if (coroutine._done || coroutine._owner._destroyed)
                    continue;
                var wait = coroutine._waitFor;
                bool ready = inEndOfFrame
                    ? wait is WaitForEndOfFrame
                    : !(wait is WaitForEndOfFrame) && coroutine._yieldFrame < Time.frameCount &&
                      (wait is WaitForSeconds ? Time.time >= coroutine._resumeTime - 0.00001f : !(wait is Coroutine other) || other._done);
                if (ready)
                    Step(coroutine);
            }
            _coroutines.RemoveAll(c => c._done || c._owner._destroyed);
        }

        #endregion

        #region Frame

        /// <summary> Runs one frame of simulated time. </summary>
        public static void Frame()
        {
            // Every frame advances by the fixed FrameStep, unlike Unity, where deltaTime follows
            // real frame time.
            Time.Advance(FrameStep);

            RunStarts();
            // FixedUpdate runs exactly once per frame here, whereas Unity runs it on its own fixed
            // timestep, zero or more times per frame.
            SendToAll("FixedUpdate");
            SendToAll("Update");
            ResumeCoroutines(false);
            SendToAll("LateUpdate");
            GUI.Shown.Clear();
            // OnGUI gets one call per frame here, whereas Unity calls it once for each GUI event,
            // usually several times per frame.
            SendToAll("OnGUI");
            ResumeCoroutines(true);
            EndOfFrame();
            Input.EndFrame();
        }

        private static void RunStarts()
        {
            foreach (var component in _components.ToArray())
            {
                if (!component._started && component._awoken && IsActiveAndEnabled(component))
                {
                    component._started = true;
                    Send(component, "Start", null, true);
                }
            }
        }

        private static void SendToAll(string inMessage)
        {
            foreach (var component in _components.ToArray())
            {
                if (component._started && IsActiveAndEnabled(component))
                    Send(component, inMessage, null, true);
            }
        }

        private static void EndOfFrame()
        {
            while (_destroyQueue.Count > 0)
            {
                var queued = _destroyQueue.ToArray();
                _destroyQueue.Clear();
                foreach (var target in queued)
                    DestroyNow(target);
            }

            if (_sceneToLoad != null)
            {
                string scene = _sceneToLoad;
                _sceneToLoad = null;
                if (_sceneLoadMode == LoadSceneMode.Single)
                {
                    foreach (var root in RootObjects.Where(go => !go._dontDestroy))
                        DestroyNow(root);
                }
                BeginLoad();
                SceneBuilder?.Invoke(scene);
                EndLoad();
                // The loaded scene becomes the active one in both modes, whereas in Unity an
                // additive load leaves the active scene unchanged.
                SceneManager.SetActiveScene(scene);
            }
        }

        internal static void LoadScene(string inSceneName, LoadSceneMode inMode)
        {
            _sceneToLoad = inSceneName;
            _sceneLoadMode = inMode;
        }

        /// <summary> Destroys every object and starts time, input and saved data afresh (for a new run in the same process). </summary>
        public static void Reset()
        {
            // OnDestroy may make a singleton's object again: destroy until none is left
            for (int i = 0; i < 10 && _objects.Count > 0; i++)
            {
                foreach (var go in _objects.ToArray())
                    DestroyNow(go);
            }
            _objects.Clear();
            _components.Clear();
            _coroutines.Clear();
            _destroyQueue.Clear();
            _sceneToLoad = null;
            _loading = null;
            QuitRequested = false;
            SceneManager.SetActiveScene(null);
            Time.Reset();
            Input.EndFrame();
            Input.SetTouches();
            PlayerPrefs.Reload();
            Resources.Clear();
        }

        #endregion
    }
}
