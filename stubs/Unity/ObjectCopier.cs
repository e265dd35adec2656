/*
 * Stand-in for the Unity engine's Instantiate: copies a hierarchy with its components, as Unity's
 * serializer does: serialized fields by value, references into the copied hierarchy pointed at the
 * copies, references outside it kept, persistent event calls kept and runtime listeners dropped.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class ObjectCopier
    {
        internal static Object CopyAsset(Object original)
        {
            return original.CloneAsset();
        }

        internal static GameObject CopyHierarchy(GameObject source)
        {
            var map = new Dictionary<Object, Object>();
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject copy = CopyObjects(source, null, map, pairs);
            foreach (KeyValuePair<Component, Component> pair in pairs)
            {
                CopyFields(pair.Key, pair.Value, map);
            }
            return copy;
        }

        private static GameObject CopyObjects(GameObject source, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var copy = new GameObject(source.name, false)
            {
                tag = source.tag,
                layer = source.layer,
                isStatic = source.isStatic
            };
            copy.activeSelfValue = source.activeSelf;
            map[source] = copy;
            foreach (Component component in source.components)
            {
                if (component.destroyed)
                {
                    continue;
                }
                var clone = (Component)Activator.CreateInstance(component.GetType(), true);
                if (clone is Behaviour behaviour)
                {
                    behaviour.enabled = ((Behaviour)component).enabled;
                }
                copy.AddCopiedComponent(clone);
                map[component] = clone;
                pairs.Add(new KeyValuePair<Component, Component>(component, clone));
            }
            if (parent != null)
            {
                copy.transform.Attach(parent, false);
            }
            Transform from = source.transform;
            Transform to = copy.transform;
            to.localPosition = from.localPosition;
            to.localRotation = from.localRotation;
            to.localScale = from.localScale;
            foreach (Transform child in from.children)
            {
                if (!child.destroyed)
                {
                    CopyObjects(child.gameObject, copy.transform, map, pairs);
                }
            }
            return copy;
        }

        /// <summary>Engine components keep all their state; the game's components their serialized fields.</summary>
        private static void CopyFields(Component source, Component target, Dictionary<Object, Object> map)
        {
            Type type = source.GetType();
            bool keepsAllState = Prefab.IsEngineType(type);
            IEnumerable<FieldInfo> fields;
            if (keepsAllState)
            {
                var all = new List<FieldInfo>();
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (Type t = type; t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Component) && t != typeof(Transform); t = t.BaseType)
                {
                    all.AddRange(t.GetFields(flags).Where(f => !typeof(Delegate).IsAssignableFrom(f.FieldType)));
                }
                fields = all;
            }
            else
            {
                fields = Prefab.SerializedFields(type);
            }
            foreach (FieldInfo field in fields)
            {
                if (field.IsInitOnly || (!keepsAllState && !Serializable(field.FieldType)))
                {
                    continue;
                }
                field.SetValue(target, CopyValue(field.GetValue(source), map, 0, keepsAllState));
            }
        }

        /// <summary>
        /// Any struct passes here, and arrays, multidimensional arrays and lists pass by their
        /// element type even when nested. Unity's serializer leaves out structs without
        /// [Serializable], nested arrays or lists, and multidimensional arrays.
        /// </summary>
        private static bool Serializable(Type type)
        {
            if (type.IsArray)
            {
                return Serializable(type.GetElementType());
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return Serializable(type.GetGenericArguments()[0]);
            }
            return type.IsValueType || type == typeof(string) || typeof(Object).IsAssignableFrom(type) || typeof(UnityEventBase).IsAssignableFrom(type)
                || (type.IsClass && type.IsDefined(typeof(SerializableAttribute), false));
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map, int depth, bool keepOthers)
        {
            switch (value)
            {
                // A null field stays null in the copy. Unity's serializer fills a null array, list
                // or [Serializable] class field with a new, empty value, so after Unity's
                // Instantiate such a field is not null.
                case null:
                    return null;
                case Object obj:
                    return map.TryGetValue(obj, out Object mapped) ? mapped : obj;
                case string _:
                    return value;
                case UnityEventBase unityEvent:
                    var eventCopy = (UnityEventBase)Activator.CreateInstance(unityEvent.GetType(), true);
                    foreach (PersistentCall call in unityEvent.persistentCalls)
                    {
                        Object target = call.target != null && map.TryGetValue(call.target, out Object t) ? t : call.target;
                        eventCopy.AddPersistentCall(new PersistentCall(target, call.methodName, call.argument));
                    }
                    return eventCopy;
            }
            Type type = value.GetType();
            // A struct comes back as the same boxed value, so Object references inside it keep
            // pointing at the originals. Unity's serializer also points references inside
            // serialized structs at the copies in the hierarchy.
            if (type.IsValueType)
            {
                return value;
            }
            if (depth > 8)
            {
                return null;
            }
            if (value is Array array)
            {
                Array arrayCopy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    arrayCopy.SetValue(CopyValue(array.GetValue(i), map, depth + 1, keepOthers), i);
                }
                return arrayCopy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var listCopy = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    listCopy.Add(CopyValue(item, map, depth + 1, keepOthers));
                }
                return listCopy;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && !(value is IEnumerable) && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                object copy = Activator.CreateInstance(type, true);
                foreach (FieldInfo field in Prefab.SerializedFields(type))
                {
                    field.SetValue(copy, CopyValue(field.GetValue(value), map, depth + 1, keepOthers));
                }
                return copy;
            }
            return keepOthers ? value : null;
        }
    }
}
