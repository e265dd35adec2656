/*
 * Stand-in for StrangeIoC (a working replacement, written from the game's calls): contexts. A
 * ContextView creates its context; the context binds its core parts, runs mapBindings, mediates the
 * views under it (and those that woke before it) and dispatches START. The first context owns the cross-context bridge
 * (event keys relayed between all contexts' dispatchers) and the cross-context bindings that all
 * contexts share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.impl;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using strange.framework.api;
using strange.framework.impl;
using UnityEngine;

namespace strange.framework.api
{
    public interface IBinding
    {
    }

    public interface IBinder
    {
        IBinding Bind(object key);
        IBinding GetBinding(object key);
    }
}

namespace strange.framework.impl
{
    public class Binding : IBinding
    {
    }

    public class Binder : IBinder
    {
        private readonly Dictionary<object, Binding> _bindings = new Dictionary<object, Binding>();

        public IBinding Bind(object key)
        {
            if (!_bindings.TryGetValue(key, out Binding binding))
            {
                _bindings[key] = binding = new Binding();
            }
            return binding;
        }

        public IBinding GetBinding(object key)
        {
            return _bindings.TryGetValue(key, out Binding binding) ? binding : null;
        }
    }
}

namespace strange.extensions.context.api
{
    public enum ContextKeys
    {
        CONTEXT,
        CONTEXT_VIEW,
        CONTEXT_DISPATCHER,
        CROSS_CONTEXT_DISPATCHER
    }

    public enum ContextEvent
    {
        START,
        REMOVE
    }

    public enum ContextStartupFlags
    {
        AUTOMATIC = 0
    }

    public interface IContext
    {
        void AddView(object view);
        void OnRemove();
    }

    public interface IContextView
    {
        IContext context { get; set; }
    }
}

namespace strange.extensions.context.impl
{
    public class ContextView : MonoBehaviour, IContextView
    {
        public IContext context { get; set; }

        internal override void EngineDestroy()
        {
            if (context != null)
            {
                context.OnRemove();
            }
        }
    }

    public class Context : IContext
    {
        public static IContext firstContext;
        private static readonly List<View> _pending = new List<View>();

        static Context()
        {
            Engine.Resets += () =>
            {
                firstContext = null;
                _pending.Clear();
                EventDispatcher.contextDispatchers.Clear();
                CrossContext.Forget();
            };
        }

        public object contextView { get; set; }

        public Context()
        {
        }

        public Context(object view) : this(view, ContextStartupFlags.AUTOMATIC)
        {
        }

        /// <summary>
        /// The flags are ignored here, and this stub always runs mapBindings and Launch; the
        /// library also has MANUAL_MAPPING and MANUAL_LAUNCH flags that hold those steps back.
        /// </summary>
        public Context(object view, ContextStartupFlags flags)
        {
            // A later context is not added to the first one here, as the library does. Here the
            // cross-context binder and bridge are static fields that every CrossContext shares.
            if (firstContext == null)
            {
                firstContext = this;
            }
            contextView = view;
            if (view is IContextView holder)
            {
                holder.context = this;
            }
            addCoreComponents();
            Start();
        }

        protected virtual void addCoreComponents()
        {
        }

        protected virtual void instantiateCoreComponents()
        {
        }

        protected virtual void mapBindings()
        {
        }

        protected virtual void postBindings()
        {
        }

        public virtual IContext Start()
        {
            instantiateCoreComponents();
            mapBindings();
            postBindings();
            Launch();
            return this;
        }

        public virtual void Launch()
        {
        }

        public virtual void AddView(object view)
        {
        }

        public virtual void OnRemove()
        {
            if (firstContext == this)
            {
                firstContext = null;
            }
        }

        /// <summary>The context that mediates a view: the nearest ContextView's, or (as a last resort) the first one.</summary>
        protected static IContext ContextOf(View view, bool lastResort = true)
        {
            for (Transform t = view.transform; t != null; t = t.parent)
            {
                ContextView holder = t.GetComponent<ContextView>();
                if (holder != null)
                {
                    return holder.context;
                }
            }
            return lastResort ? firstContext : null;
        }

        /// <summary>At Awake a view with no context above it waits (its parent may be set after Instantiate); at Start it takes the first context.</summary>
        internal static void Register(View view, bool finalTry)
        {
            if (view.registeredWithContext)
            {
                return;
            }
            IContext context = ContextOf(view, finalTry);
            if (context == null)
            {
                _pending.Add(view);
                return;
            }
            _pending.Remove(view);
            context.AddView(view);
        }

        /// <summary>A destroyed view's mediators hear OnRemove from the binder that mediated it.</summary>
        internal static void Unregister(View view)
        {
            _pending.Remove(view);
            if (view.mediationBinder != null)
            {
                view.mediationBinder.Trigger(MediationEvent.DESTROYED, view);
                view.mediationBinder = null;
                view.registeredWithContext = false;
            }
        }

        /// <summary>
        /// Mediates the views that woke before their context existed, and the views under the context
        /// view that have not woken yet (inactive ones too, as the library does), so that they hear START.
        /// </summary>
        protected void RegisterPendingViews()
        {
            if (contextView is MonoBehaviour holder)
            {
                foreach (View view in holder.GetComponentsInChildren<View>(true))
                {
                    if (ContextOf(view) == this)
                    {
                        AddView(view);
                    }
                }
            }
            foreach (View view in _pending.ToArray())
            {
                if (view == null)
                {
                    _pending.Remove(view);
                    continue;
                }
                IContext context = ContextOf(view, false);
                if (context != null)
                {
                    _pending.Remove(view);
                    context.AddView(view);
                }
            }
        }
    }

    public class CrossContext : Context
    {
        private static InjectionBinder _crossContextInjectionBinder;
        private static Binder _crossContextBridge;

        public CrossContext(object view) : base(view)
        {
        }

        public CrossContext(object view, ContextStartupFlags flags) : base(view, flags)
        {
        }

        internal static void Forget()
        {
            _crossContextInjectionBinder = null;
            _crossContextBridge = null;
        }

        public IInjectionBinder injectionBinder { get; private set; }

        public IBinder crossContextBridge
        {
            get { return _crossContextBridge; }
        }

        protected override void addCoreComponents()
        {
            if (_crossContextInjectionBinder == null)
            {
                _crossContextInjectionBinder = new InjectionBinder(null);
                _crossContextBridge = new Binder();
            }
            injectionBinder = new InjectionBinder(_crossContextInjectionBinder);
        }
    }

    public class MVCSContext : CrossContext
    {
        public MVCSContext(MonoBehaviour view) : base(view)
        {
        }

        public MVCSContext(MonoBehaviour view, ContextStartupFlags flags) : base(view, flags)
        {
        }

        public ICommandBinder commandBinder { get; private set; }
        public IMediationBinder mediationBinder { get; private set; }
        public IEventDispatcher dispatcher { get; private set; }

        protected override void addCoreComponents()
        {
            base.addCoreComponents();
            var binder = (InjectionBinder)injectionBinder;
            var contextDispatcher = new EventDispatcher();
            IBinder bridge = crossContextBridge;
            contextDispatcher.relays = key => bridge.GetBinding(key) != null;
            EventDispatcher.contextDispatchers.Add(contextDispatcher);
            dispatcher = contextDispatcher;
            var commands = new CommandBinder(binder);
            contextDispatcher.AddTriggerable(commands);
            commandBinder = commands;
            mediationBinder = new MediationBinder(binder);
        }

        protected override void mapBindings()
        {
            GameObject view = (contextView as MonoBehaviour)?.gameObject;
            injectionBinder.Bind<GameObject>().ToValue(view).ToName(ContextKeys.CONTEXT_VIEW);
            injectionBinder.Bind<IContext>().ToValue(this).ToName(ContextKeys.CONTEXT);
            injectionBinder.Bind<IEventDispatcher>().ToValue(dispatcher).ToName(ContextKeys.CONTEXT_DISPATCHER);
            injectionBinder.Bind<IEventDispatcher>().To<EventDispatcher>();
            injectionBinder.Bind<IInjectionBinder>().ToValue(injectionBinder);
            injectionBinder.Bind<ICommandBinder>().ToValue(commandBinder);
            injectionBinder.Bind<IMediationBinder>().ToValue(mediationBinder);
        }

        protected override void postBindings()
        {
            RegisterPendingViews();
        }

        public override void Launch()
        {
            dispatcher.Dispatch(ContextEvent.START);
        }

        public override void AddView(object view)
        {
            var target = (View)view;
            if (target.registeredWithContext)
            {
                return;
            }
            target.registeredWithContext = true;
            target.mediationBinder = mediationBinder;
            // As the library does, the views below a view are mediated with it, the inactive ones too.
            foreach (View child in target.GetComponentsInChildren<View>(true).Reverse())
            {
                if (child != target && ContextOf(child) == this)
                {
                    AddView(child);
                }
            }
            mediationBinder.Trigger(MediationEvent.AWAKE, target);
        }

        public override void OnRemove()
        {
            EventDispatcher.contextDispatchers.Remove((EventDispatcher)dispatcher);
            base.OnRemove();
        }
    }
}
