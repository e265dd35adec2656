/*
 * Stand-in for the Unity engine's player loop, driven by the host (stubs/Player or a test): the live
 * scene objects, the messages (Awake, OnEnable, Start, Update, LateUpdate, FixedUpdate, OnDisable,
 * OnDestroy, OnApplicationQuit...), coroutines, Invoke and deferred Destroy. Not part of Unity's API.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        private static readonly List<GameObject> _roots = new List<GameObject>();
        private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        private static readonly List<Behaviour> _toStart = new List<Behaviour>();
        private static readonly List<Invocation> _invokes = new List<Invocation>();
        private static readonly List<KeyValuePair<Object, float>> _toDestroy = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<Tuple<Type, string>, MethodInfo> _methods = new Dictionary<Tuple<Type, string>, MethodInfo>();
        private static readonly List<Tuple<int, float, Action>> _realtimeCalls = new List<Tuple<int, float, Action>>();

        /// <summary>Exceptions thrown by the game's code inside messages and coroutines, logged as Unity does.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        public static int frameCount { get; private set; }

        public static IEnumerable<GameObject> Roots()
        {
            return _roots.ToArray();
        }

        internal static void AddRoot(GameObject go)
        {
            if (!_roots.Contains(go))
            {
                if (go.sceneName == null)
                {
                    go.sceneName = SceneManagement.SceneManager.activeSceneName;
                }
                _roots.Add(go);
            }
        }

        internal static void RemoveRoot(GameObject go)
        {
            _roots.Remove(go);
        }

        internal static bool IsRoot(GameObject go)
        {
            return _roots.Contains(go);
        }

        internal static int RootIndex(GameObject go)
        {
            return _roots.IndexOf(go);
        }

        public static IEnumerable<GameObject> AllGameObjects(bool includeInactive)
        {
            var all = new List<GameObject>();
            foreach (GameObject root in _roots.ToArray())
            {
                Collect(root, includeInactive, all);
            }
            return all;
        }

        private static void Collect(GameObject go, bool includeInactive, List<GameObject> all)
        {
            if (go.destroyed || (!includeInactive && !go.activeSelf))
            {
                return;
            }
            all.Add(go);
            foreach (Transform child in go.transform.children.ToArray())
            {
                Collect(child.gameObject, includeInactive, all);
            }
        }

        internal static IEnumerable<Object> AllObjects()
        {
            foreach (GameObject go in AllGameObjects(false))
            {
                yield return go;
                foreach (Component component in go.components.ToArray())
                {
                    if (!component.destroyed && (!(component is Behaviour b) || b.enabled))
                    {
                        yield return component;
                    }
                }
            }
        }

        /// <summary>Makes a copied hierarchy live: a root of the scene when it has no parent, then awake.</summary>
        internal static void Bring(GameObject copy)
        {
            if (copy.transform.parent == null)
            {
                copy.sceneName = null;
                AddRoot(copy);
            }
            if (copy.InScene && copy.activeInHierarchy)
            {
                Activate(copy);
            }
        }

        /// <summary>The host's way to put a scene's root objects into the world.</summary>
        public static void AddToScene(GameObject root, string sceneName)
        {
            root.sceneName = sceneName;
            AddRoot(root);
            if (root.activeInHierarchy)
            {
                Activate(root);
            }
        }

        internal static void Activate(GameObject go)
        {
            foreach (Component component in go.components.ToArray())
            {
                if (!go.activeInHierarchy)
                {
                    return;
                }
                if (component is Behaviour behaviour && !component.destroyed)
                {
                    Wake(behaviour);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (!go.activeInHierarchy)
                {
                    return;
                }
                if (child.gameObject.activeSelf)
                {
                    Activate(child.gameObject);
                }
            }
        }

        internal static void Wake(Component component)
        {
            if (!(component is Behaviour behaviour) || behaviour.destroyed)
            {
                return;
            }
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                try
                {
                    behaviour.EngineAwake();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
                if (behaviour.destroyed || !behaviour.gameObject.activeInHierarchy)
                {
                    return;
                }
                Send(behaviour, "Awake", null);
            }
            if (behaviour.enabled && !behaviour.enabledState && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy)
            {
                behaviour.enabledState = true;
                Send(behaviour, "OnEnable", null);
                try
                {
                    behaviour.EngineEnable();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
                if (!behaviour.started && !_toStart.Contains(behaviour))
                {
                    _toStart.Add(behaviour);
                }
            }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    Deactivate(child.gameObject);
                }
            }
            foreach (Component component in go.components.ToArray())
            {
                if (component is Behaviour behaviour)
                {
                    Disable(behaviour);
                }
            }
            foreach (Coroutine coroutine in _coroutines.Where(c => c.owner.gameObject == go).ToArray())
            {
                coroutine.Stop();
            }
        }

        internal static void Disable(Behaviour behaviour)
        {
            if (behaviour.enabledState)
            {
                behaviour.enabledState = false;
                Send(behaviour, "OnDisable", null);
            }
        }

        /// <summary>Calls the named message on a behaviour, as Unity does: any visibility, most derived first.</summary>
        public static bool Send(Behaviour behaviour, string message, object argument)
        {
            if (behaviour == null || behaviour.destroyed)
            {
                return false;
            }
            MethodInfo method = FindMethod(behaviour.GetType(), message);
            if (method == null)
            {
                return false;
            }
            try
            {
                object[] args = method.GetParameters().Length == 0 ? null : new[] { argument };
                object result = method.Invoke(behaviour, args);
                // Starts a coroutine for any message that returns an IEnumerator; Unity does so
                // only for messages that may be coroutines, such as Start, and not for Awake or
                // Update.
                if (result is IEnumerator routine && behaviour is MonoBehaviour mono && mono.gameObject.activeInHierarchy)
                {
                    StartCoroutine(mono, routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            return true;
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            var key = Tuple.Create(type, name);
            if (_methods.TryGetValue(key, out MethodInfo found))
            {
                return found;
            }
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(flags).Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsAbstract && !m.ContainsGenericParameters)
                    .OrderBy(m => m.GetParameters().Length).FirstOrDefault();
                if (found != null)
                {
                    break;
                }
            }
            _methods[key] = found;
            return found;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine(owner, routine);
            _coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        internal static IEnumerable<Coroutine> CoroutinesOf(MonoBehaviour owner)
        {
            return _coroutines.Where(c => c.owner == owner && !c.done).ToArray();
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time)
        {
            _invokes.Add(new Invocation { owner = owner, method = method, at = Time.time + time });
        }

        internal static void CancelInvoke(MonoBehaviour owner)
        {
            _invokes.RemoveAll(i => i.owner == owner);
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            _toDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                if (go.InScene && go.activeInHierarchy)
                {
                    Deactivate(go);
                }
                DestroyTree(go);
                Transform parent = go.transform.parent;
                if (parent != null)
                {
                    parent.children.Remove(go.transform);
                    go.transform.parentValue = null;
                }
                _roots.Remove(go);
            }
            else if (obj is Component component)
            {
                // Destroying a Transform here destroys its whole game object; Unity refuses, logs
                // an error and leaves both in place.
                if (component is Transform)
                {
                    DestroyNow(component.gameObject);
                    return;
                }
                if (component is Behaviour behaviour)
                {
                    Disable(behaviour);
                }
                Finish(component);
                component.gameObject.components.Remove(component);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        private static void DestroyTree(GameObject go)
        {
            foreach (Component component in go.components.ToArray())
            {
                Finish(component);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                DestroyTree(child.gameObject);
            }
            go.destroyed = true;
        }

        private static void Finish(Component component)
        {
            if (component is Behaviour behaviour && behaviour.awoken)
            {
                Send(behaviour, "OnDestroy", null);
                try
                {
                    behaviour.EngineDestroy();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
            component.destroyed = true;
            if (component is MonoBehaviour mono)
            {
                foreach (Coroutine coroutine in _coroutines.Where(c => c.owner == mono))
                {
                    coroutine.Stop();
                }
                CancelInvoke(mono);
            }
        }

        /// <summary>Runs one frame of deltaTime seconds (before Time.timeScale).</summary>
        public static void Step(float deltaTime)
        {
            frameCount++;
            Time.Advance(deltaTime);
            SceneManagement.SceneManager.RunPending();
            RunStarts();
            while (Time.NextFixedStep())
            {
                Broadcast("FixedUpdate");
            }
            Broadcast("Update");
            ResumeCoroutines(false);
            RunRealtimeCalls();
            RunInvokes();
            Broadcast("LateUpdate");
            // Coroutines waiting on WaitForEndOfFrame resume right after LateUpdate with no
            // rendering in between, where Unity resumes them after the frame is rendered.
            ResumeCoroutines(true);
            RunDestroys();
            // What this frame created starts before the host's next input, as at the next frame's start.
            RunStarts();
            Input.EndFrame();
        }

        internal static void RunStarts()
        {
            while (_toStart.Count > 0)
            {
                Behaviour[] batch = _toStart.ToArray();
                _toStart.Clear();
                foreach (Behaviour behaviour in batch)
                {
                    if (!behaviour.started && !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                    {
                        behaviour.started = true;
                        try
                        {
                            behaviour.EngineStart();
                        }
                        catch (Exception e)
                        {
                            Debug.LogException(e);
                        }
                        Send(behaviour, "Start", null);
                    }
                }
            }
        }

        private static void Broadcast(string message)
        {
            foreach (GameObject go in AllGameObjects(false))
            {
                foreach (Component component in go.components.ToArray())
                {
                    if (component is Behaviour behaviour && behaviour.enabledState && behaviour.started && !behaviour.destroyed && go.activeInHierarchy)
                    {
                        Send(behaviour, message, null);
                    }
                }
            }
        }

        /// <summary>Sends a message to every active behaviour, as the host does for OnApplicationPause and the like.</summary>
        public static void SendToAll(string message, object argument)
        {
            foreach (GameObject go in AllGameObjects(false))
            {
                foreach (Component component in go.components.ToArray())
                {
                    if (component is Behaviour behaviour && behaviour.enabledState)
                    {
                        Send(behaviour, message, argument);
                    }
                }
            }
        }

        private static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (Coroutine coroutine in _coroutines.ToArray())
            {
                if (!coroutine.done && coroutine.Ready(endOfFrame))
                {
                    coroutine.Step();
                }
            }
            _coroutines.RemoveAll(c => c.done);
        }

        /// <summary>
        /// Calls the action on the frame loop after that many seconds of real time (which runs on while
        /// the game's clock is paused), never before the next frame: how a device's services (ad views,
        /// dialogs) answer the game. Used by the SDK stand-ins.
        /// </summary>
        internal static void AfterRealtime(float seconds, Action action)
        {
            _realtimeCalls.Add(Tuple.Create(frameCount, Time.realtimeSinceStartup + seconds, action));
        }

        private static void RunRealtimeCalls()
        {
            foreach (Tuple<int, float, Action> call in _realtimeCalls.ToArray())
            {
                if (call.Item1 < frameCount && call.Item2 <= Time.realtimeSinceStartup && _realtimeCalls.Remove(call))
                {
                    try
                    {
                        call.Item3();
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            }
        }

        private static void RunInvokes()
        {
            foreach (Invocation invocation in _invokes.ToArray())
            {
                if (invocation.at > Time.time || !_invokes.Contains(invocation))
                {
                    continue;
                }
                _invokes.Remove(invocation);
                if (invocation.owner != null && invocation.owner.isActiveAndEnabled)
                {
                    Send(invocation.owner, invocation.method, null);
                }
            }
        }

        private static void RunDestroys()
        {
            foreach (KeyValuePair<Object, float> pair in _toDestroy.ToArray())
            {
                if (pair.Value <= Time.time)
                {
                    _toDestroy.Remove(pair);
                    DestroyNow(pair.Key);
                }
            }
        }

        /// <summary>Quits the way the application quits: OnApplicationQuit to every active behaviour, then everything is destroyed.</summary>
        public static void Quit()
        {
            SendToAll("OnApplicationQuit", null);
            foreach (GameObject root in _roots.ToArray())
            {
                DestroyNow(root);
            }
            PlayerPrefs.Save();
        }

        /// <summary>Forgets every object and timer, so that a host or a test can start anew in the same process.</summary>
        public static void Reset()
        {
            foreach (GameObject root in _roots.ToArray())
            {
                try
                {
                    DestroyNow(root);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
            _roots.Clear();
            _coroutines.Clear();
            _toStart.Clear();
            _invokes.Clear();
            _toDestroy.Clear();
            _realtimeCalls.Clear();
            Errors.Clear();
            frameCount = 0;
            Time.ResetClock();
            Input.EndFrame();
            SceneManagement.SceneManager.Forget();
            Resources.Forget();
            AssetBundle.Forget();
            QualitySettings.SetQualityLevel(1, true);
            AudioListener.volume = 1f;
            Resets?.Invoke();
        }

        /// <summary>Other stand-ins forget their static state here.</summary>
        public static event Action Resets;

        private sealed class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float at;
        }
    }
}
