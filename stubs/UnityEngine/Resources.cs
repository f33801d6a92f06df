// Stand-in for the Unity engine's Resources: src/Resources/<path>.xml or .txt loads as a TextAsset,
// <path>.prefab as a prefab (read from the XML prefab format that DESIGN.md gives), and any Sprite
// as a blank placeholder named after its path.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; }

        internal TextAsset(string text) { this.text = text; }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            // A Sprite is made anew on each call and is never null, even with no file behind the
            // path; Unity gives null for a missing asset and the same object on repeated loads.
            if (typeof(T) == typeof(Sprite)) return (T)(Object)new Sprite(path);
            return Load(path) as T;
        }

        /// <summary>A missing file gives null. A prefab stays outside the scene; Instantiate copies it in.</summary>
        public static Object Load(string path)
        {
            if (cache.TryGetValue(path, out Object loaded)) return loaded;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (File.Exists(file + ".xml")) loaded = new TextAsset(File.ReadAllText(file + ".xml"));
            else if (File.Exists(file + ".txt")) loaded = new TextAsset(File.ReadAllText(file + ".txt"));
            else if (File.Exists(file + ".prefab")) loaded = ReadPrefab(file + ".prefab", Path.GetFileName(path));
            if (loaded != null) cache[path] = loaded;
            return loaded;
        }

        static GameObject ReadPrefab(string file, string assetName)
        {
            XmlDocument document = new XmlDocument();
            document.Load(file);
            List<(Component, XmlElement)> components = new List<(Component, XmlElement)>();
            List<GameObject> objects = new List<GameObject>();
            GameObject root = ReadObject(document.DocumentElement, null, objects, components);
            if (!document.DocumentElement.HasAttribute("name")) root.name = assetName;
            foreach ((Component component, XmlElement element) in components)
                foreach (XmlAttribute attribute in element.Attributes)
                    Engine.SetField(component, attribute.Name, attribute.Value, name => objects.FirstOrDefault(o => o.name == name));
            return root;
        }

        /// <summary>A child's position is relative to its parent.</summary>
        static GameObject ReadObject(XmlElement element, Transform parent, List<GameObject> objects, List<(Component, XmlElement)> components)
        {
            GameObject o = new GameObject(element.GetAttribute("name"), false);
            objects.Add(o);
            if (element.HasAttribute("tag")) o.tag = element.GetAttribute("tag");
            if (element.HasAttribute("active")) o.active = bool.Parse(element.GetAttribute("active"));
            Vector3 offset = element.HasAttribute("position") ? (Vector3)Engine.ParseValue(typeof(Vector3), element.GetAttribute("position"), null) : Vector3.zero;
            o.transform.position = (parent != null ? parent.position : Vector3.zero) + offset;
            if (element.HasAttribute("scale")) o.transform.localScale = (Vector3)Engine.ParseValue(typeof(Vector3), element.GetAttribute("scale"), null);
            o.transform.parent = parent;
            foreach (XmlElement child in element.ChildNodes.OfType<XmlElement>())
            {
                if (child.Name == "GameObject") ReadObject(child, o.transform, objects, components);
                else
                {
                    Type type = Engine.FindType(child.Name) ?? throw new InvalidDataException("no component class " + child.Name);
                    components.Add((child.Name == "Transform" ? o.transform : o.AddComponent(type), child));
                }
            }
            return o;
        }
    }

    public static partial class Engine
    {
        /// <summary>
        /// Sets a component's field or property from prefab text: numbers, bools, strings, enums;
        /// Vector2/Vector3/Color as "x,y[,z[,w]]"; arrays comma-separated, but Vector arrays
        /// space-separated; a GameObject or Component by the name that findObject resolves, or
        /// "@path" for a prefab in Resources; a Sprite by placeholder name.
        /// </summary>
        public static void SetField(Component target, string fieldName, string text, Func<string, GameObject> findObject)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo field = t.GetField(fieldName, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (field != null)
                {
                    field.SetValue(target, ParseValue(field.FieldType, text, findObject));
                    return;
                }
                PropertyInfo property = t.GetProperty(fieldName, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public);
                if (property != null && property.CanWrite)
                {
                    property.SetValue(target, ParseValue(property.PropertyType, text, findObject));
                    return;
                }
            }
            throw new InvalidDataException(target.GetType().Name + " has no field " + fieldName);
        }

        internal static object ParseValue(Type type, string text, Func<string, GameObject> findObject)
        {
            if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
            {
                Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                char[] separators = element == typeof(Vector2) || element == typeof(Vector3) ? new[] { ' ', '\t', '\n', '\r' } : new[] { ',' };
                string[] items = text.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                IList values = type.IsArray ? Array.CreateInstance(element, items.Length) : (IList)Activator.CreateInstance(type);
                for (int i = 0; i < items.Length; i++)
                {
                    object value = ParseValue(element, items[i].Trim(), findObject);
                    if (type.IsArray) values[i] = value;
                    else values.Add(value);
                }
                return values;
            }
            if (type == typeof(string)) return text;
            if (type.IsEnum) return Enum.Parse(type, text);
            if (type == typeof(Vector2) || type == typeof(Vector3) || type == typeof(Color))
            {
                float[] n = text.Split(',').Select(part => float.Parse(part, CultureInfo.InvariantCulture)).ToArray();
                if (type == typeof(Vector2)) return new Vector2(n[0], n[1]);
                if (type == typeof(Vector3)) return new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 0);
                return new Color(n[0], n[1], n[2], n.Length > 3 ? n[3] : 1);
            }
            if (type == typeof(Sprite)) return Resources.Load<Sprite>(text);
            if (typeof(Object).IsAssignableFrom(type))
            {
                GameObject o = text.StartsWith("@") ? Resources.Load<GameObject>(text.Substring(1)) : findObject(text);
                if (o == null) throw new InvalidDataException("no object " + text);
                return type == typeof(GameObject) ? o : (object)o.GetComponent(type);
            }
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
    }
}
