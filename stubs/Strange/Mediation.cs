/*
 * Stand-in for StrangeIoC (a working replacement, written from the game's calls): views and
 * mediators. When a view wakes, the context of the nearest ContextView above it (or the first context
 * when there is none) injects it and adds its bound mediators to its game object, injected with the
 * view; they hear OnEnabled when the view is enabled and OnRemove when it is destroyed. Views whose own Awake hides the base one are
 * still mediated, since the engine stand-in tells the view it wakes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.injector.impl;
using strange.extensions.mediation.api;
using UnityEngine;

namespace strange.extensions.mediation.api
{
    public enum MediationEvent
    {
        AWAKE,
        DESTROYED,
        ENABLED
    }

    public interface IView
    {
    }

    public interface IMediationBinding
    {
        IMediationBinding To<T>();
        IMediationBinding ToAbstraction<T>();
    }

    public interface IMediationBinder
    {
        IMediationBinding Bind<T>();
        void Trigger(MediationEvent evt, IView view);
    }
}

namespace strange.extensions.mediation.impl
{
    public class View : MonoBehaviour, IView
    {
        public bool registeredWithContext { get; set; }

        /// <summary>The binder of the context that mediates this view.</summary>
        internal IMediationBinder mediationBinder;
        internal override void EngineAwake()
        {
            Context.Register(this, false);
        }

        /// <summary>A view with no context above it at Awake tries again at Start, then takes the first context.</summary>
        internal override void EngineStart()
        {
            Context.Register(this, true);
        }

        internal override void EngineEnable()
        {
            mediationBinder?.Trigger(MediationEvent.ENABLED, this);
        }

        internal override void EngineDestroy()
        {
            Context.Unregister(this);
        }

        protected virtual void Awake()
        {
        }

        protected virtual void Start()
        {
        }

        protected virtual void OnDestroy()
        {
        }
    }

    public class EventView : View
    {
        [Inject]
        public IEventDispatcher dispatcher { get; set; }
    }

    public class Mediator : MonoBehaviour
    {
        public virtual void OnRegister()
        {
        }

        public virtual void OnRemove()
        {
        }

        public virtual void OnEnabled()
        {
        }
    }

    public class EventMediator : Mediator
    {
        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }
    }

    /// <summary>The game's mediator base: injects its view and relays the view's events to the context.</summary>
    public class EventMediator<TView> : EventMediator where TView : EventView
    {
        [Inject]
        public TView view { get; set; }

        protected void DispatchToContext(object key)
        {
            view.dispatcher.AddListener(key, (IEvent payload) => dispatcher.Dispatch(key, payload.data));
        }
    }

    public class MediationBinding : IMediationBinding
    {
        internal readonly List<Type> mediators = new List<Type>();
        internal readonly List<Type> abstractions = new List<Type>();

        public IMediationBinding To<T>()
        {
            return To(typeof(T));
        }

        public IMediationBinding To(Type mediator)
        {
            mediators.Add(mediator);
            return this;
        }

        public IMediationBinding ToAbstraction<T>()
        {
            abstractions.Add(typeof(T));
            return this;
        }
    }

    public class MediationBinder : IMediationBinder
    {
        private readonly Dictionary<Type, MediationBinding> _bindings = new Dictionary<Type, MediationBinding>();
        private readonly InjectionBinder _injectionBinder;

        public MediationBinder(InjectionBinder injectionBinder)
        {
            _injectionBinder = injectionBinder;
        }

        public IMediationBinding Bind<T>()
        {
            return Bind(typeof(T));
        }

        public IMediationBinding Bind(Type view)
        {
            var binding = new MediationBinding();
            _bindings[view] = binding;
            return binding;
        }

        public void Trigger(MediationEvent evt, IView view)
        {
            var behaviour = (MonoBehaviour)view;
            _bindings.TryGetValue(view.GetType(), out MediationBinding binding);
            switch (evt)
            {
                case MediationEvent.AWAKE:
                    _injectionBinder.Inject(view);
                    if (binding != null)
                    {
                        Mediate(behaviour, binding);
                    }
                    break;
                case MediationEvent.ENABLED:
                case MediationEvent.DESTROYED:
                    if (binding != null)
                    {
                        foreach (Mediator mediator in behaviour.GetComponents<Mediator>().Where(m => binding.mediators.Contains(m.GetType())))
                        {
                            if (evt == MediationEvent.ENABLED)
                            {
                                mediator.OnEnabled();
                            }
                            else
                            {
                                mediator.OnRemove();
                            }
                        }
                    }
                    break;
            }
        }

        private void Mediate(MonoBehaviour view, MediationBinding binding)
        {
            foreach (Type type in binding.mediators)
            {
                if (view == null)
                {
                    return;
                }
                var mediator = (Mediator)view.gameObject.AddComponent(type);
                Type[] viewTypes = binding.abstractions.Concat(new[] { view.GetType() }).Distinct().ToArray();
                foreach (Type viewType in viewTypes)
                {
                    _injectionBinder.Bind(viewType).ToValue(view);
                }
                try
                {
                    _injectionBinder.Inject(mediator);
                }
                finally
                {
                    foreach (Type viewType in viewTypes)
                    {
                        _injectionBinder.Unbind(viewType, null);
                    }
                }
                mediator.OnRegister();
            }
        }
    }
}
