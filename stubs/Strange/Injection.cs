/*
 * Stand-in for StrangeIoC (a working replacement, written from the game's calls): the injection
 * binder. Bind<T>().To<C>() / ToSingleton() / ToValue(v) / ToName(n) / CrossContext(); GetInstance;
 * [Inject] and [Inject(name)] properties and fields, then [PostConstruct] methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using strange.extensions.injector.api;

[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
public class InjectAttribute : Attribute
{
    public InjectAttribute()
    {
    }

    public InjectAttribute(object name)
    {
        this.name = name;
    }

    public object name { get; set; }
}

[AttributeUsage(AttributeTargets.Method)]
public class PostConstruct : Attribute
{
}

namespace strange.extensions.injector.api
{
    /// <summary>
    /// Takes only a message; StrangeIoC's InjectionException also carries an
    /// InjectionExceptionType, which it exposes as its type.
    /// </summary>
    public class InjectionException : Exception
    {
        public InjectionException(string message) : base(message)
        {
        }
    }

    public interface IInjectionBinding
    {
        IInjectionBinding To<T>();
        IInjectionBinding ToSingleton();
        IInjectionBinding ToValue(object value);
        IInjectionBinding ToName(object name);
        IInjectionBinding CrossContext();
    }

    /// <summary>
    /// Declares only the generic Bind and GetInstance; StrangeIoC's IInjectionBinder also declares
    /// untyped and named GetInstance overloads, Unbind and more, which this stub offers only on the
    /// concrete InjectionBinder.
    /// </summary>
    public interface IInjectionBinder
    {
        IInjectionBinding Bind<T>();
        T GetInstance<T>();
    }
}

namespace strange.extensions.injector.impl
{
    public class InjectionBinding : IInjectionBinding
    {
        private readonly InjectionBinder _owner;
        internal Type implementation;
        internal object value;
        internal bool hasValue;
        internal bool singleton;
        internal bool crossContext;

        internal InjectionBinding(InjectionBinder owner, Type key)
        {
            _owner = owner;
            this.key = key;
            implementation = key;
        }

        public Type key { get; }
        public object name { get; private set; }

        public IInjectionBinding To<T>()
        {
            return To(typeof(T));
        }

        public IInjectionBinding To(object implementationOrValue)
        {
            if (implementationOrValue is Type type)
            {
                implementation = type;
                return this;
            }
            return ToValue(implementationOrValue);
        }

        public IInjectionBinding ToSingleton()
        {
            singleton = true;
            return this;
        }

        public IInjectionBinding ToValue(object bound)
        {
            value = bound;
            hasValue = true;
            return this;
        }

        public IInjectionBinding ToName(object bindingName)
        {
            _owner.Rename(this, bindingName);
            name = bindingName;
            return this;
        }

        public IInjectionBinding CrossContext()
        {
            if (!crossContext)
            {
                crossContext = true;
                _owner.MoveToCrossContext(this);
            }
            return this;
        }

        internal object Resolve()
        {
            if (hasValue)
            {
                return value;
            }
            if (singleton)
            {
                value = _owner.Create(implementation, created =>
                {
                    value = created;
                    hasValue = true;
                });
                return value;
            }
            return _owner.Create(implementation, null);
        }
    }

    public class InjectionBinder : IInjectionBinder
    {
        private readonly List<InjectionBinding> _bindings = new List<InjectionBinding>();
        private readonly InjectionBinder _crossContext;

        public InjectionBinder(InjectionBinder crossContext)
        {
            _crossContext = crossContext;
        }

        public IInjectionBinding Bind<T>()
        {
            return Bind(typeof(T));
        }

        public IInjectionBinding Bind(Type key)
        {
            var binding = new InjectionBinding(this, key);
            _bindings.RemoveAll(b => b.key == key && b.name == null);
            _bindings.Add(binding);
            return binding;
        }

        internal void Rename(InjectionBinding binding, object name)
        {
            List<InjectionBinding> list = binding.crossContext && _crossContext != null ? _crossContext._bindings : _bindings;
            list.RemoveAll(b => b != binding && b.key == binding.key && Equals(b.name, name));
        }

        internal void MoveToCrossContext(InjectionBinding binding)
        {
            if (_crossContext == null || _crossContext == this)
            {
                return;
            }
            _bindings.Remove(binding);
            _crossContext._bindings.RemoveAll(b => b.key == binding.key && Equals(b.name, binding.name));
            _crossContext._bindings.Add(binding);
        }

        private InjectionBinding Find(Type key, object name)
        {
            InjectionBinding found = _bindings.LastOrDefault(b => b.key == key && Equals(b.name, name));
            if (found == null && _crossContext != null && _crossContext != this)
            {
                found = _crossContext.Find(key, name);
            }
            return found;
        }

        public void Unbind<T>()
        {
            Unbind(typeof(T), null);
        }

        public void Unbind(Type key, object name)
        {
            _bindings.RemoveAll(b => b.key == key && Equals(b.name, name));
        }

        public T GetInstance<T>()
        {
            return (T)GetInstance(typeof(T), null);
        }

        public object GetInstance(Type key)
        {
            return GetInstance(key, null);
        }

        public object GetInstance(Type key, object name)
        {
            InjectionBinding binding = Find(key, name);
            if (binding == null)
            {
                throw new InjectionException("No binding for " + key.FullName + (name == null ? "" : " named " + name));
            }
            return binding.Resolve();
        }

        /// <summary>Creates an instance, injects it with this binder and runs its [PostConstruct] methods.</summary>
        internal object Create(Type type, Action<object> onCreated)
        {
            if (type.IsAbstract || type.IsInterface)
            {
                throw new InjectionException("No concrete type bound for " + type.FullName);
            }
            // Takes the parameterless constructor if there is one, else the one with the most
            // parameters, and knows no [Construct] marker; StrangeIoC takes a constructor marked
            // [Construct], else the one with the fewest parameters.
            ConstructorInfo constructor = type.GetConstructor(Type.EmptyTypes)
                ?? type.GetConstructors().OrderByDescending(c => c.GetParameters().Length).First();
            object instance = constructor.Invoke(constructor.GetParameters().Select(p => GetInstance(p.ParameterType)).ToArray());
            onCreated?.Invoke(instance);
            return Inject(instance);
        }

        public object Inject(object target)
        {
            Type type = target.GetType();
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            foreach (PropertyInfo property in type.GetProperties(flags))
            {
                InjectAttribute attribute = property.GetCustomAttribute<InjectAttribute>(true);
                if (attribute != null && property.CanWrite)
                {
                    property.SetValue(target, GetInstance(property.PropertyType, attribute.name));
                }
            }
            foreach (FieldInfo field in type.GetFields(flags))
            {
                InjectAttribute attribute = field.GetCustomAttribute<InjectAttribute>(true);
                if (attribute != null)
                {
                    field.SetValue(target, GetInstance(field.FieldType, attribute.name));
                }
            }
            var methods = new List<MethodInfo>();
            for (Type t = type; t != null; t = t.BaseType)
            {
                methods.InsertRange(0, t.GetMethods(flags | BindingFlags.DeclaredOnly).Where(m => m.IsDefined(typeof(PostConstruct), true)));
            }
            foreach (MethodInfo method in methods.GroupBy(m => m.GetBaseDefinition()).Select(g => g.First()))
            {
                try
                {
                    method.Invoke(target, null);
                }
                catch (TargetInvocationException e)
                {
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException ?? e).Throw();
                }
            }
            return target;
        }
    }
}
