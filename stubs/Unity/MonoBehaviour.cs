/*
 * Stand-in for the Unity engine (Behaviour, MonoBehaviour): enabled state, coroutines and Invoke,
 * run by the frame loop of Engine.cs.
 */
using System;
using System.Collections;
using System.Linq;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        private bool _enabled = true;
        internal bool awoken;
        internal bool started;
        internal bool enabledState;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value)
                {
                    return;
                }
                _enabled = value;
                if (gameObject != null && gameObject.InScene && gameObject.activeInHierarchy)
                {
                    if (value)
                    {
                        Engine.Wake(this);
                    }
                    else
                    {
                        Engine.Disable(this);
                    }
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return _enabled && gameObject.activeInHierarchy; }
        }

        /// <summary>Told before the Awake message, whatever the behaviour's own Awake hides (StrangeIoC's views register here).</summary>
        internal virtual void EngineAwake()
        {
        }

        /// <summary>Told before the Start message.</summary>
        internal virtual void EngineStart()
        {
        }

        /// <summary>Told after the OnEnable message.</summary>
        internal virtual void EngineEnable()
        {
        }

        /// <summary>Told after the OnDestroy message.</summary>
        internal virtual void EngineDestroy()
        {
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
            {
                throw new NullReferenceException("routine is null");
            }
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            return Engine.StartCoroutine(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
            {
                routine.Stop();
            }
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine coroutine in Engine.CoroutinesOf(this).Where(c => c.Runs(routine)))
            {
                coroutine.Stop();
            }
        }

        public void Invoke(string methodName, float time)
        {
            Engine.AddInvoke(this, methodName, time);
        }
    }
}
