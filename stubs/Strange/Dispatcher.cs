/*
 * Stand-in for StrangeIoC (a working replacement, written from the game's calls): the event
 * dispatcher. Any object, enum value or string is a key; listeners take the IEvent or nothing;
 * triggerables (a context's command binder) hear every event first; a context's dispatcher relays
 * the keys of the cross-context bridge to the other contexts first, as the bridge (the first
 * triggerable of a context's dispatcher) does.
 */
using System;
using System.Collections.Generic;
using strange.extensions.dispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.api;

namespace strange.extensions.dispatcher.api
{
    public interface ITriggerable
    {
        bool Trigger(object key, object data);
    }

    public interface IDispatcher
    {
        void Dispatch(object eventType);
        void Dispatch(object eventType, object data);
    }
}

namespace strange.extensions.dispatcher.eventdispatcher.api
{
    public delegate void EventCallback(IEvent payload);

    public delegate void EmptyCallback();

    public interface IEvent
    {
        object type { get; set; }
        object data { get; set; }
    }

    public interface IEventDispatcher : IDispatcher
    {
        void AddListener(object evt, EventCallback callback);
        void AddListener(object evt, EmptyCallback callback);
        void RemoveListener(object evt, EventCallback callback);
        void RemoveListener(object evt, EmptyCallback callback);
    }
}

namespace strange.extensions.dispatcher.eventdispatcher.impl
{
    public class TmEvent : IEvent
    {
        public TmEvent(object type, object data)
        {
            this.type = type;
            this.data = data;
        }

        public object type { get; set; }
        public object data { get; set; }
    }

    public class EventDispatcher : IEventDispatcher
    {
        private readonly Dictionary<object, List<Delegate>> _listeners = new Dictionary<object, List<Delegate>>();
        private readonly List<ITriggerable> _triggerables = new List<ITriggerable>();

        /// <summary>Set for a context's own dispatcher: it relays the bridged keys to the other contexts.</summary>
        internal Func<object, bool> relays;
        internal static readonly List<EventDispatcher> contextDispatchers = new List<EventDispatcher>();

        public void AddListener(object evt, EventCallback callback)
        {
            Add(evt, callback);
        }

        public void AddListener(object evt, EmptyCallback callback)
        {
            Add(evt, callback);
        }

        public void RemoveListener(object evt, EventCallback callback)
        {
            Remove(evt, callback);
        }

        public void RemoveListener(object evt, EmptyCallback callback)
        {
            Remove(evt, callback);
        }

        public void AddTriggerable(ITriggerable target)
        {
            _triggerables.Add(target);
        }

        private void Add(object evt, Delegate callback)
        {
            if (!_listeners.TryGetValue(evt, out List<Delegate> list))
            {
                _listeners[evt] = list = new List<Delegate>();
            }
            if (!list.Contains(callback))
            {
                list.Add(callback);
            }
        }

        private void Remove(object evt, Delegate callback)
        {
            if (_listeners.TryGetValue(evt, out List<Delegate> list))
            {
                list.Remove(callback);
            }
        }

        public void Dispatch(object eventType)
        {
            Dispatch(eventType, null);
        }

        public void Dispatch(object eventType, object data)
        {
            if (eventType == null)
            {
                // This stub throws ArgumentNullException for a null key; the library throws its
                // own EventDispatcherException.
                throw new ArgumentNullException(nameof(eventType));
            }
            if (eventType is IEvent given)
            {
                data = given.data;
                eventType = given.type;
            }
            else if (data is IEvent wrapped)
            {
                data = wrapped.data;
            }
            if (relays != null && relays(eventType))
            {
                foreach (EventDispatcher other in contextDispatchers.ToArray())
                {
                    if (other != this && contextDispatchers.Contains(other))
                    {
                        other.DispatchHere(eventType, data);
                    }
                }
            }
            DispatchHere(eventType, data);
        }

        private void DispatchHere(object eventType, object data)
        {
            var evt = new TmEvent(eventType, data);
            foreach (ITriggerable triggerable in _triggerables.ToArray())
            {
                // The result of Trigger is not used here, so every triggerable and listener still
                // runs; the library stops the dispatch when a triggerable returns false.
                triggerable.Trigger(eventType, evt);
            }
            if (!_listeners.TryGetValue(eventType, out List<Delegate> list))
            {
                return;
            }
            foreach (Delegate callback in list.ToArray())
            {
                if (!list.Contains(callback))
                {
                    continue;
                }
                if (callback is EventCallback withEvent)
                {
                    withEvent(evt);
                }
                else
                {
                    ((EmptyCallback)callback)();
                }
            }
        }
    }
}
