/*
 * Stand-in for the Unity engine's prefab and scene files: a placeholder prefab is a small text file
 * where Unity would keep the prefab. It names the components of the root and of the named children,
 * sets fields, the references between them and the methods that buttons, toggles and sliders call.
 * Serialized references that it leaves out are filled with blank objects of the field's type (engine
 * components as blank children, game objects as inactive blank children, art as blank assets); a
 * field of one of the game's own component types stays empty unless the file names it.
 *
 *   # comment
 *   Root: ComponentType, OtherType          an object with its components; children are indented by two spaces
 *     .active = false                       the object itself: active, tag, layer
 *     .ComponentType.field = value          a literal: number, bool, enum name, text, x,y[,z], #RRGGBB[AA]
 *     .ComponentType.field = @Path/To/Child a reference: @ alone is the root; the field's type picks the component
 *     .ComponentType.list = [@A, @B]        arrays and lists
 *     .Button.onClick = @Path Type.Method(1) a call wired to an event; without (arg) it passes the event's value
 *     .ComponentType.field = $Folder/Name   an asset from Resources (a .asset file holds a ScriptableObject:
 *                                           its type name, then `field = value` lines)
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Prefab
    {
        private static readonly Dictionary<string, Type> _types = new Dictionary<string, Type>();

        /// <summary>Reads the roots of a placeholder file; they are not yet in the scene (assets).</summary>
        public static List<GameObject> Parse(string text, string source)
        {
            var roots = new List<GameObject>();
            var stack = new List<KeyValuePair<int, GameObject>>();
            var assignments = new List<Assignment>();
            int lineNumber = 0;
            foreach (string raw in text.Replace("\r", "").Split('\n'))
            {
                lineNumber++;
                string trimmed = raw.Trim();
                if (trimmed.Length == 0 || trimmed.StartsWith("#"))
                {
                    continue;
                }
                int indent = raw.Length - raw.TrimStart(' ').Length;
                while (stack.Count > 0 && stack[stack.Count - 1].Key >= indent)
                {
                    stack.RemoveAt(stack.Count - 1);
                }
                GameObject parent = stack.Count > 0 ? stack[stack.Count - 1].Value : null;
                if (trimmed.StartsWith("."))
                {
                    if (parent == null)
                    {
                        throw new FormatException(source + ":" + lineNumber + ": a setting outside any object");
                    }
                    assignments.Add(new Assignment { owner = parent, line = trimmed.Substring(1), where = source + ":" + lineNumber });
                    continue;
                }
                string[] head = trimmed.Split(new[] { ':' }, 2);
                var go = new GameObject(head[0].Trim(), false);
                go.components[0] = new RectTransform { gameObjectValue = go };
                if (head.Length > 1)
                {
                    foreach (string typeName in head[1].Split(',').Select(t => t.Trim()).Where(t => t.Length > 0))
                    {
                        Type type = FindType(typeName) ?? throw new FormatException(source + ":" + lineNumber + ": no component type " + typeName);
                        if (!typeof(Transform).IsAssignableFrom(type))
                        {
                            AddInAsset(go, type);
                        }
                    }
                }
                if (parent == null)
                {
                    roots.Add(go);
                }
                else
                {
                    go.transform.Attach(parent.transform, false);
                }
                stack.Add(new KeyValuePair<int, GameObject>(indent, go));
            }
            foreach (Assignment assignment in assignments)
            {
                Apply(assignment, roots);
            }
            foreach (GameObject root in roots)
            {
                FillBlanks(root, 0);
            }
            return roots;
        }

        /// <summary>A ScriptableObject asset file: its type name, then `field = value` lines.</summary>
        public static Object ParseAsset(string text, string source)
        {
            string[] lines = text.Replace("\r", "").Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#")).ToArray();
            Type type = FindType(lines[0]) ?? throw new FormatException(source + ": no type " + lines[0]);
            var asset = (Object)Activator.CreateInstance(type, true);
            foreach (string line in lines.Skip(1))
            {
                string[] parts = line.TrimStart('.').Split(new[] { '=' }, 2);
                MemberInfo member = FindMember(type, parts[0].Trim()) ?? throw new FormatException(source + ": " + type.Name + " has no member " + parts[0].Trim());
                Type memberType = member is FieldInfo f ? f.FieldType : ((PropertyInfo)member).PropertyType;
                SetMember(member, asset, Convert(parts.Length > 1 ? parts[1].Trim() : "", memberType, null, source));
            }
            return asset;
        }

        public static GameObject Load(string path)
        {
            return Parse(File.ReadAllText(path), path).FirstOrDefault();
        }

        internal static Component AddInAsset(GameObject go, Type type)
        {
            foreach (Type needed in RequireComponent.Of(type))
            {
                if (go.GetComponent(needed) == null)
                {
                    AddInAsset(go, needed);
                }
            }
            var component = (Component)Activator.CreateInstance(type, true);
            go.AddCopiedComponent(component);
            return component;
        }

        public static Type FindType(string name)
        {
            if (_types.TryGetValue(name, out Type found))
            {
                return found;
            }
            LoadAssemblies();
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types.Where(t => t != null).ToArray();
                }
                found = types.FirstOrDefault(t => t.FullName == name) ?? types.FirstOrDefault(t => t.Name == name && typeof(Object).IsAssignableFrom(t)) ?? found;
                if (found != null && found.FullName == name)
                {
                    break;
                }
            }
            _types[name] = found;
            return found;
        }

        private static bool _assembliesLoaded;

        /// <summary>Loads the game's assemblies beside the host, so that their component types can be named.</summary>
        private static void LoadAssemblies()
        {
            if (_assembliesLoaded)
            {
                return;
            }
            _assembliesLoaded = true;
            foreach (string file in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
            {
                try
                {
                    AssemblyName name = AssemblyName.GetAssemblyName(file);
                    if (!AppDomain.CurrentDomain.GetAssemblies().Any(a => a.GetName().Name == name.Name))
                    {
                        Assembly.Load(name);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        private sealed class Assignment
        {
            public GameObject owner;
            public string line;
            public string where;
        }

        private static void Apply(Assignment assignment, List<GameObject> roots)
        {
            string[] parts = assignment.line.Split(new[] { '=' }, 2);
            string target = parts[0].Trim();
            string value = parts.Length > 1 ? parts[1].Trim() : "";
            GameObject go = assignment.owner;
            switch (target)
            {
                case "active":
                    go.activeSelfValue = bool.Parse(value);
                    return;
                case "tag":
                    go.tag = value;
                    return;
                case "layer":
                    go.layer = int.Parse(value, CultureInfo.InvariantCulture);
                    return;
            }
            int dot = target.LastIndexOf('.');
            if (dot < 0)
            {
                throw new FormatException(assignment.where + ": expected .Component.member");
            }
            string componentName = target.Substring(0, dot);
            string memberName = target.Substring(dot + 1);
            Type componentType = FindType(componentName) ?? throw new FormatException(assignment.where + ": no type " + componentName);
            object component = go.GetComponent(componentType) ?? throw new FormatException(assignment.where + ": " + go.name + " has no " + componentName);
            MemberInfo member = FindMember(component.GetType(), memberName) ?? throw new FormatException(assignment.where + ": " + componentName + " has no member " + memberName);
            Type memberType = member is FieldInfo f ? f.FieldType : ((PropertyInfo)member).PropertyType;
            if (typeof(UnityEventBase).IsAssignableFrom(memberType))
            {
                var unityEvent = (UnityEventBase)GetMember(member, component);
                unityEvent.AddPersistentCall(ParseCall(value, roots[0], assignment.where));
                return;
            }
            SetMember(member, component, Convert(value, memberType, roots[0], assignment.where));
        }

        private static PersistentCall ParseCall(string value, GameObject root, string where)
        {
            // @Path Type.Method(arg)
            int space = value.IndexOf(' ');
            if (!value.StartsWith("@") || space < 0)
            {
                throw new FormatException(where + ": expected @Path Type.Method(arg)");
            }
            GameObject targetObject = Resolve(root, value.Substring(1, space - 1), where);
            string call = value.Substring(space + 1).Trim();
            string argument = null;
            int open = call.IndexOf('(');
            if (open >= 0)
            {
                argument = call.Substring(open + 1, call.LastIndexOf(')') - open - 1);
                call = call.Substring(0, open);
            }
            int dot = call.LastIndexOf('.');
            Type type = FindType(call.Substring(0, dot)) ?? throw new FormatException(where + ": no type " + call.Substring(0, dot));
            Component target = targetObject.GetComponent(type) ?? throw new FormatException(where + ": " + targetObject.name + " has no " + type.Name);
            return new PersistentCall(target, call.Substring(dot + 1), argument);
        }

        private static MemberInfo FindMember(Type type, string name)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (Type t = type; t != null; t = t.BaseType)
            {
                MemberInfo member = (MemberInfo)t.GetField(name, flags | BindingFlags.DeclaredOnly) ?? t.GetProperty(name, flags | BindingFlags.DeclaredOnly);
                if (member != null)
                {
                    return member;
                }
            }
            return null;
        }

        private static object GetMember(MemberInfo member, object owner)
        {
            return member is FieldInfo f ? f.GetValue(owner) : ((PropertyInfo)member).GetValue(owner);
        }

        private static void SetMember(MemberInfo member, object owner, object value)
        {
            if (member is FieldInfo f)
            {
                f.SetValue(owner, value);
            }
            else
            {
                ((PropertyInfo)member).SetValue(owner, value);
            }
        }

        internal static GameObject Resolve(GameObject root, string path, string where)
        {
            if (path.Length == 0)
            {
                return root;
            }
            Transform found = root.transform.Find(path);
            if (found == null)
            {
                throw new FormatException(where + ": no object " + path + " under " + root.name);
            }
            return found.gameObject;
        }

        private static object Convert(string value, Type type, GameObject root, string where)
        {
            if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
            {
                Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                string inner = value.Trim().TrimStart('[').TrimEnd(']');
                List<object> items = inner.Trim().Length == 0 ? new List<object>() : SplitItems(inner).Select(s => Convert(s.Trim(), element, root, where)).ToList();
                if (type.IsArray)
                {
                    Array array = Array.CreateInstance(element, items.Count);
                    for (int i = 0; i < items.Count; i++)
                    {
                        array.SetValue(items[i], i);
                    }
                    return array;
                }
                var list = (IList)Activator.CreateInstance(type);
                foreach (object item in items)
                {
                    list.Add(item);
                }
                return list;
            }
            if (value.StartsWith("{"))
            {
                object item = Activator.CreateInstance(type);
                foreach (string pair in value.Trim('{', '}').Split(';'))
                {
                    string[] nameValue = pair.Split(new[] { ':' }, 2);
                    MemberInfo member = FindMember(type, nameValue[0].Trim()) ?? throw new FormatException(where + ": " + type.Name + " has no member " + nameValue[0].Trim());
                    SetMember(member, item, Convert(nameValue[1].Trim(), member is FieldInfo f ? f.FieldType : ((PropertyInfo)member).PropertyType, root, where));
                }
                return item;
            }
            if (value.StartsWith("@"))
            {
                GameObject go = Resolve(root, value.Substring(1), where);
                if (type == typeof(GameObject) || type == typeof(Object))
                {
                    return go;
                }
                return go.GetComponent(type) ?? throw new FormatException(where + ": " + go.name + " has no " + type.Name);
            }
            if (value.StartsWith("$"))
            {
                return Resources.Load(value.Substring(1), type) ?? throw new FormatException(where + ": no asset " + value.Substring(1));
            }
            if (value.Length >= 2 && value.StartsWith("\"") && value.EndsWith("\""))
            {
                value = value.Substring(1, value.Length - 2);
            }
            if (type == typeof(string))
            {
                return value.Replace("\\n", "\n");
            }
            if (type.IsEnum)
            {
                return System.Enum.Parse(type, value);
            }
            if (type == typeof(Color))
            {
                return ParseColor(value);
            }
            if (type == typeof(bool))
            {
                return bool.Parse(value);
            }
            if (type != typeof(Vector2) && type != typeof(Vector3))
            {
                return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            }
            float[] n = value.Split(',').Select(s => float.Parse(s.Trim(), CultureInfo.InvariantCulture)).ToArray();
            if (type == typeof(Vector2))
            {
                return new Vector2(n[0], n[1]);
            }
            return new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 0f);
        }

        /// <summary>The items of a list, split at the commas outside {braces}.</summary>
        private static IEnumerable<string> SplitItems(string inner)
        {
            int depth = 0, start = 0;
            for (int i = 0; i <= inner.Length; i++)
            {
                if (i == inner.Length || (inner[i] == ',' && depth == 0))
                {
                    yield return inner.Substring(start, i - start);
                    start = i + 1;
                }
                else if (inner[i] == '{' || inner[i] == '}')
                {
                    depth += inner[i] == '{' ? 1 : -1;
                }
            }
        }

        private static Color ParseColor(string value)
        {
            if (value.StartsWith("#"))
            {
                string hex = value.Substring(1);
                Func<int, float> channel = i => int.Parse(hex.Substring(i * 2, 2), NumberStyles.HexNumber) / 255f;
                return new Color(channel(0), channel(1), channel(2), hex.Length >= 8 ? channel(3) : 1f);
            }
            float[] n = value.Split(',').Select(s => float.Parse(s.Trim(), CultureInfo.InvariantCulture)).ToArray();
            return new Color(n[0], n[1], n[2], n.Length > 3 ? n[3] : 1f);
        }

        /// <summary>The serialized fields of a component: public or [SerializeField], not static or [NonSerialized].</summary>
        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(flags))
                {
                    if ((field.IsPublic || field.IsDefined(typeof(SerializeField), true)) && !field.IsNotSerialized && !field.IsInitOnly
                        && !field.IsDefined(typeof(System.Runtime.CompilerServices.CompilerGeneratedAttribute), false))
                    {
                        yield return field;
                    }
                }
            }
        }

        /// <summary>The engine's own components (UI, camera, audio...): blanks of them are data; the game's and other libraries' are not made up.</summary>
        internal static bool IsEngineType(Type type)
        {
            return type.Namespace != null && (type.Namespace.StartsWith("UnityEngine") || type.Namespace == "TMPro");
        }

        private static bool IsGameType(Type type)
        {
            return type.Assembly != typeof(Prefab).Assembly;
        }

        /// <summary>Fills the serialized fields left empty, as Unity's serializer never leaves them null.</summary>
        internal static void FillBlanks(GameObject go, int depth)
        {
            foreach (Component component in go.components.ToArray())
            {
                if (component is MonoBehaviour && IsGameType(component.GetType()))
                {
                    FillFields(component, go, depth);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                FillBlanks(child.gameObject, depth);
            }
        }

        private static void FillFields(object owner, GameObject go, int depth)
        {
            foreach (FieldInfo field in SerializedFields(owner.GetType()))
            {
                if (field.GetValue(owner) != null)
                {
                    continue;
                }
                object blank = Blank(field.FieldType, field.Name, go, depth);
                if (blank != null)
                {
                    field.SetValue(owner, blank);
                }
            }
        }

        private static object Blank(Type type, string name, GameObject go, int depth)
        {
            if (type == typeof(string))
            {
                return "";
            }
            if (type.IsArray)
            {
                return Array.CreateInstance(type.GetElementType(), 0);
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return Activator.CreateInstance(type);
            }
            // Past depth 2, only strings, arrays and lists still get blanks, so serializable
            // classes nested three levels down stay null; Unity's serializer goes ten levels of
            // nested serializable classes deep before it stops.
            if (type.IsAbstract || type.IsInterface || depth > 2)
            {
                return null;
            }
            if (type == typeof(GameObject) || (typeof(Component).IsAssignableFrom(type) && IsEngineType(type)))
            {
                var child = new GameObject(name, false);
                child.components[0] = new RectTransform { gameObjectValue = child };
                child.transform.Attach(go.transform, false);
                if (type == typeof(GameObject))
                {
                    child.activeSelfValue = false;
                    return child;
                }
                if (typeof(Transform).IsAssignableFrom(type))
                {
                    return child.transform;
                }
                return AddInAsset(child, type);
            }
            if (typeof(Object).IsAssignableFrom(type) && !typeof(Component).IsAssignableFrom(type))
            {
                var asset = (Object)Activator.CreateInstance(type, true);
                asset.name = name;
                return asset;
            }
            if (IsGameType(type) && type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && type.GetConstructor(Type.EmptyTypes) != null)
            {
                object value = Activator.CreateInstance(type);
                FillFields(value, go, depth + 1);
                return value;
            }
            return null;
        }
    }
}
