/*
 * Stand-in for StrangeIoC (a working replacement, written from the game's calls): commands. A
 * command binder hears its context's dispatcher; Bind(key).To<C>()... runs the commands, injected
 * from the context with the event; InSequence waits for each retained command's Release; Once
 * unbinds after the first run.
 */
using System;
using System.Collections.Generic;
using strange.extensions.command.api;
using strange.extensions.context.api;
using strange.extensions.dispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.injector.impl;

namespace strange.extensions.command.api
{
    public interface ICommandBinding
    {
        ICommandBinding To<T>();
        ICommandBinding InSequence();
        ICommandBinding Once();
    }

    public interface ICommandBinder
    {
        ICommandBinding Bind(object key);
    }
}

namespace strange.extensions.command.impl
{
    public class Command
    {
        internal Action<Command> released;
        /// <summary>Retained at some time: a sequence goes on from its Release, even one within Execute.</summary>
        internal bool retained;

        /// <summary>
        /// This empty Execute does nothing when a command doesn't override it; the library's base
        /// Execute throws instead.
        /// </summary>
        public virtual void Execute()
        {
        }

        public void Retain()
        {
            retained = true;
        }

        public void Release()
        {
            // Here Release leaves retained set, while the library's Release clears its retain
            // flag.
            Action<Command> then = retained ? released : null;
            released = null;
            then?.Invoke(this);
        }
    }

    public class EventCommand : Command
    {
        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }

        [Inject]
        public IEvent evt { get; set; }
    }

    public class CommandBinding : ICommandBinding
    {
        internal readonly List<Type> commands = new List<Type>();
        internal bool sequence;
        internal bool once;

        public ICommandBinding To<T>()
        {
            return To(typeof(T));
        }

        public ICommandBinding To(Type command)
        {
            commands.Add(command);
            return this;
        }

        public ICommandBinding InSequence()
        {
            sequence = true;
            return this;
        }

        public ICommandBinding Once()
        {
            once = true;
            return this;
        }
    }

    public class CommandBinder : ICommandBinder, ITriggerable
    {
        private readonly Dictionary<object, CommandBinding> _bindings = new Dictionary<object, CommandBinding>();
        private readonly InjectionBinder _injectionBinder;

        public CommandBinder(InjectionBinder injectionBinder)
        {
            _injectionBinder = injectionBinder;
        }

        public ICommandBinding Bind(object key)
        {
            if (!_bindings.TryGetValue(key, out CommandBinding binding))
            {
                _bindings[key] = binding = new CommandBinding();
            }
            return binding;
        }

        public bool Trigger(object key, object data)
        {
            ReactTo(key, data);
            return true;
        }

        public void ReactTo(object key, object data)
        {
            if (!_bindings.TryGetValue(key, out CommandBinding binding))
            {
                return;
            }
            if (binding.once)
            {
                _bindings.Remove(key);
            }
            var evt = data as IEvent;
            if (binding.sequence)
            {
                RunSequence(binding.commands, 0, evt);
            }
            else
            {
                foreach (Type type in binding.commands.ToArray())
                {
                    Run(type, evt, null);
                }
            }
        }

        private void RunSequence(List<Type> commands, int index, IEvent evt)
        {
            for (int i = index; i < commands.Count; i++)
            {
                int next = i + 1;
                Command command = Run(commands[i], evt, c =>
                {
                    RunSequence(commands, next, evt);
                });
                if (command.retained)
                {
                    return;
                }
            }
        }

        private Command Run(Type type, IEvent evt, Action<Command> whenReleased)
        {
            _injectionBinder.Bind<IEvent>().ToValue(evt);
            Command command;
            try
            {
                command = (Command)_injectionBinder.Create(type, null);
            }
            finally
            {
                _injectionBinder.Unbind<IEvent>();
            }
            command.released = whenReleased;
            command.Execute();
            return command;
        }
    }
}
