/*
 * Stand-in for the Unity engine (UnityEngine.Events): UnityEvent with the listeners added in code and
 * the persistent calls that a placeholder prefab wires (the calls Unity keeps in the prefab).
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public sealed class PersistentCall
    {
        internal Object target;
        internal readonly string methodName;
        internal readonly string argument;

        public PersistentCall(Object target, string methodName, string argument)
        {
            this.target = target;
            this.methodName = methodName;
            this.argument = argument;
        }

        internal void Invoke(object[] eventArgs)
        {
            if (target == null)
            {
                return;
            }
            MethodInfo method = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(m => m.Name == methodName && m.GetParameters().Length <= 1)
                .OrderBy(m => argument != null || eventArgs.Length > 0 ? -m.GetParameters().Length : m.GetParameters().Length)
                .FirstOrDefault();
            if (method == null)
            {
                Debug.LogError("Persistent call " + target.GetType().Name + "." + methodName + " not found");
                return;
            }
            object[] args = null;
            if (method.GetParameters().Length == 1)
            {
                Type type = method.GetParameters()[0].ParameterType;
                if (argument != null)
                {
                    args = new[] { type.IsEnum ? System.Enum.Parse(type, argument) : type == typeof(string) ? argument : Convert.ChangeType(argument, type, CultureInfo.InvariantCulture) };
                }
                else
                {
                    args = new[] { eventArgs.Length > 0 ? eventArgs[0] : (type.IsValueType ? Activator.CreateInstance(type) : null) };
                }
            }
            try
            {
                method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
        }
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        internal List<PersistentCall> persistentCalls = new List<PersistentCall>();

        internal void AddPersistentCall(PersistentCall call)
        {
            persistentCalls.Add(call);
        }

        protected void InvokePersistent(object[] args)
        {
            foreach (PersistentCall call in persistentCalls.ToArray())
            {
                call.Invoke(args);
            }
        }

        protected static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        private List<UnityAction> _listeners = new List<UnityAction>();

        /// <summary>
        /// Unity's UnityEvent also offers RemoveListener and RemoveAllListeners, but this stub can
        /// only add, so a listener stays for the life of the event.
        /// </summary>
        public void AddListener(UnityAction call)
        {
            _listeners.Add(call);
        }

        public void Invoke()
        {
            InvokePersistent(new object[0]);
            foreach (UnityAction listener in _listeners.ToArray())
            {
                Run(() => listener());
            }
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        /// <summary>
        /// Only the persistent calls run here. This stub's UnityEvent&lt;T0&gt; has no AddListener,
        /// whereas Unity's also takes runtime listeners and invokes them with the argument.
        /// </summary>
        public void Invoke(T0 arg0)
        {
            InvokePersistent(new object[] { arg0 });
        }
    }
}
