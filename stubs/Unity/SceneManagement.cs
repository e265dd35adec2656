/*
 * Stand-in for the Unity engine (UnityEngine.SceneManagement): a scene's root objects come from the
 * host (stubs/Player's scene table); loads and unloads run at the start of the next frame, as Unity's
 * asynchronous loads do, then sceneLoaded / sceneUnloaded fire.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene
    {
        private readonly string _name;

        internal Scene(string name)
        {
            _name = name;
        }

        public string name
        {
            get { return _name ?? ""; }
        }

        public bool isLoaded
        {
            get { return _name != null && SceneManager.loaded.Contains(_name); }
        }

        public GameObject[] GetRootGameObjects()
        {
            string sceneName = _name;
            return Engine.Roots().Where(r => r.sceneName == sceneName).ToArray();
        }
    }

    public static class SceneManager
    {
        internal static readonly List<string> loaded = new List<string>();
        private static readonly List<Action> _pending = new List<Action>();
        internal static string activeSceneName;

        /// <summary>The host's scene table: builds the root objects of a scene by name (null when it has none).</summary>
        public static Func<string, IEnumerable<GameObject>> SceneProvider { get; set; }

        public static event UnityEngine.Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityEngine.Events.UnityAction<Scene> sceneUnloaded;

        public static Scene GetActiveScene()
        {
            return new Scene(activeSceneName);
        }

        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.isLoaded)
            {
                return false;
            }
            activeSceneName = scene.name;
            return true;
        }

        public static Scene GetSceneByName(string name)
        {
            return loaded.Contains(name) ? new Scene(name) : new Scene(null);
        }

        /// <summary>Loads a scene at once; the host uses it for the first scene.</summary>
        public static void LoadSceneNow(string name, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (string other in loaded.ToArray())
                {
                    UnloadNow(other);
                }
            }
            IEnumerable<GameObject> roots = SceneProvider?.Invoke(name);
            if (roots == null)
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            loaded.Add(name);
            if (activeSceneName == null || mode == LoadSceneMode.Single)
            {
                activeSceneName = name;
            }
            foreach (GameObject root in roots.ToArray())
            {
                Engine.AddToScene(root, name);
            }
            sceneLoaded?.Invoke(new Scene(name), mode);
        }

        private static void UnloadNow(string name)
        {
            if (!loaded.Contains(name))
            {
                return;
            }
            foreach (GameObject root in new Scene(name).GetRootGameObjects())
            {
                if (!root.dontDestroy)
                {
                    Object.DestroyImmediate(root);
                }
            }
            loaded.Remove(name);
            if (activeSceneName == name)
            {
                activeSceneName = loaded.FirstOrDefault();
            }
            sceneUnloaded?.Invoke(new Scene(name));
        }

        public static void LoadScene(string name)
        {
            LoadScene(name, LoadSceneMode.Single);
        }

        public static void LoadScene(string name, LoadSceneMode mode)
        {
            _pending.Add(() => LoadSceneNow(name, mode));
        }

        public static AsyncOperation LoadSceneAsync(string name, LoadSceneMode mode)
        {
            var operation = new AsyncOperation();
            _pending.Add(() =>
            {
                LoadSceneNow(name, mode);
                operation.isDone = true;
            });
            return operation;
        }

        /// <summary>
        /// Unlike Unity, which returns null for a scene that is not valid, this stub always returns
        /// an operation; for a name that isn't loaded it only marks the operation done at the next
        /// frame.
        /// </summary>
        public static AsyncOperation UnloadSceneAsync(string name)
        {
            var operation = new AsyncOperation();
            _pending.Add(() =>
            {
                UnloadNow(name);
                operation.isDone = true;
            });
            return operation;
        }

        /// <summary>Runs the loads and unloads asked for since the last frame.</summary>
        internal static void RunPending()
        {
            while (_pending.Count > 0)
            {
                Action next = _pending[0];
                _pending.RemoveAt(0);
                try
                {
                    next();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        internal static void Forget()
        {
            loaded.Clear();
            _pending.Clear();
            activeSceneName = null;
        }
    }
}
