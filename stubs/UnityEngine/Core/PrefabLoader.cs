// Stands in for the Unity engine: reads a .prefab file (plain JSON: name, components with the field values that matter, children) into an object tree.
// Every serialized field of a UnityEngine.Object type that the file leaves unset is filled with a blank child (or asset) of that type.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class PrefabLoader
    {
        /// <summary>
        /// Blank objects nest at most this many levels deep. A field of a blank that lies deeper
        /// stays null, as an unset reference does in Unity.
        /// </summary>
        const int BlankDepth = 3;

        /// <summary>Loads a prefab file as an asset: a tree that is not in the scene and runs no scripts.</summary>
        internal static GameObject LoadAsset(string path, string file)
        {
            Engine.buildingAssets++;
            try
            {
                using (var doc = JsonDocument.Parse(File.ReadAllText(file), new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true }))
                    return Build(doc.RootElement, Path.GetFileName(path));
            }
            finally { Engine.buildingAssets--; }
        }

        static GameObject Build(JsonElement json, string defaultName, Transform parent = null)
        {
            GameObject go;
            if (json.TryGetProperty("prefab", out var nested))
            {
                var source = Resources.Load<GameObject>(nested.GetString());
                if (source == null) throw new FileNotFoundException("Prefab not found: " + nested.GetString());
                go = (GameObject)Cloner.Instantiate(source, null, false, null, null);
                go.name = source.name;
            }
            else go = new GameObject(defaultName);
            // A child stands under its parent before its fields are set, so that its listeners find the components above it.
            if (parent != null) go.transform.SetParent(parent, false);
            if (json.TryGetProperty("name", out var n)) go.name = n.GetString();
            if (json.TryGetProperty("active", out var a)) go.activeSelfValue = a.GetBoolean();
            if (json.TryGetProperty("tag", out var tag)) go.tag = tag.GetString();
            if (json.TryGetProperty("layer", out var layer)) go.layer = layer.GetInt32();
            var t = go.transform;
            if (json.TryGetProperty("position", out var p)) t.localPosition = (Vector3)Convert(p, typeof(Vector3), null, null);
            if (json.TryGetProperty("rotation", out var r)) t.localRotation = Quaternion.Euler((Vector3)Convert(r, typeof(Vector3), null, null));
            if (json.TryGetProperty("scale", out var s)) t.localScale = (Vector3)Convert(s, typeof(Vector3), null, null);

            var pending = new List<KeyValuePair<Component, JsonElement>>();
            if (json.TryGetProperty("components", out var comps))
                foreach (var c in comps.EnumerateObject())
                {
                    Type type = Serialization.FindType(c.Name);
                    var comp = go.GetComponent(type) ?? go.AddComponent(type);
                    pending.Add(new KeyValuePair<Component, JsonElement>(comp, c.Value));
                }
            if (json.TryGetProperty("children", out var children))
                foreach (var child in children.EnumerateArray())
                    Build(child, "GameObject", t);
            // Field values are set once the whole tree stands, so that "@path" references find their objects.
            foreach (var pair in pending) SetFields(pair.Key, pair.Value, go);
            foreach (var pair in pending) FillBlanks(pair.Key, go, BlankDepth);
            return go;
        }

        static void SetFields(object target, JsonElement values, GameObject root)
        {
            var fields = Serialization.Fields(target.GetType());
            foreach (var v in values.EnumerateObject())
            {
                var f = fields.FirstOrDefault(x => x.Name == v.Name);
                if (f != null) { f.SetValue(target, Convert(v.Value, f.FieldType, root, ((target as Component)?.gameObject ?? root), f.Name)); continue; }
                // Unlike Unity, which saves only fields, a public writable property is also
                // accepted here. This is how values such as a built-in component's settings are
                // given.
                var prop = target.GetType().GetProperty(v.Name, BindingFlags.Instance | BindingFlags.Public);
                if (prop == null || !prop.CanWrite) throw new ArgumentException(target.GetType().Name + " has no field " + v.Name);
                prop.SetValue(target, Convert(v.Value, prop.PropertyType, root, (target as Component)?.gameObject ?? root, v.Name));
            }
        }

        static object Convert(JsonElement v, Type type, GameObject root, GameObject owner, string fieldName = "value")
        {
            if (v.ValueKind == JsonValueKind.Null) return null;
            if (type == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
            if (type == typeof(bool)) return v.ValueKind == JsonValueKind.Number ? v.GetInt32() != 0 : v.GetBoolean();
            if (type.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(type, v.GetString()) : Enum.ToObject(type, v.GetInt64());
            if (type.IsPrimitive) return System.Convert.ChangeType(v.GetDouble(), type, CultureInfo.InvariantCulture);
            if (type == typeof(Vector2) || type == typeof(Vector3) || type == typeof(Vector4) || type == typeof(Color) || type == typeof(Quaternion))
            {
                float[] f = v.EnumerateArray().Select(e => e.GetSingle()).ToArray();
                float At(int i, float d) { return i < f.Length ? f[i] : d; }
                if (type == typeof(Vector2)) return new Vector2(At(0, 0), At(1, 0));
                if (type == typeof(Vector3)) return new Vector3(At(0, 0), At(1, 0), At(2, 0));
                if (type == typeof(Vector4)) return new Vector4(At(0, 0), At(1, 0), At(2, 0), At(3, 0));
                // A quaternion is written as three Euler angles, unlike Unity's x, y, z, w form.
                // For a colour, alpha defaults to 1, so [1,0,0] gives opaque red.
                if (type == typeof(Quaternion)) return Quaternion.Euler(At(0, 0), At(1, 0), At(2, 0));
                return new Color(At(0, 0), At(1, 0), At(2, 0), At(3, 1));
            }
            if (typeof(Events.UnityEventBase).IsAssignableFrom(type)) return Listeners(v, type, owner);
            if (typeof(Object).IsAssignableFrom(type)) return Reference(v.GetString(), type, root);
            Type element = Serialization.ElementType(type);
            if (element != null)
            {
                // A number in place of a list has no Unity counterpart. It makes that many blank
                // elements, so 2 for a Transform[] field named "slots" gives two blank children
                // named "slots[0]" and "slots[1]".
                if (v.ValueKind == JsonValueKind.Number)
                {
                    var blanks = Serialization.NewCollection(type, v.GetInt32());
                    for (int i = 0; i < blanks.Count; i++) blanks[i] = Blank(element, owner, fieldName + "[" + i + "]", BlankDepth);
                    return blanks;
                }
                var items = v.EnumerateArray().ToArray();
                var list = Serialization.NewCollection(type, items.Length);
                for (int i = 0; i < items.Length; i++) list[i] = Convert(items[i], element, root, owner, fieldName + "[" + i + "]");
                return list;
            }
            var obj = Activator.CreateInstance(type, true);
            SetFields(obj, v, root);
            FillBlanks(obj, owner, BlankDepth);
            return obj;
        }

        /// <summary>"Type.Method" or "Type.Method(argument)", or a list of them: persistent listeners on the nearest component of that type at or above the owner.</summary>
        static object Listeners(JsonElement v, Type type, GameObject owner)
        {
            var e = (Events.UnityEventBase)Activator.CreateInstance(type);
            var bt = type;
            while (bt.BaseType != typeof(Events.UnityEventBase)) bt = bt.BaseType;
            Type del = bt.IsGenericType ? typeof(Events.UnityAction<>).MakeGenericType(bt.GetGenericArguments()) : typeof(Events.UnityAction);
            foreach (var call in v.ValueKind == JsonValueKind.Array ? v.EnumerateArray().Select(x => x.GetString()).ToArray() : new[] { v.GetString() })
            {
                int open = call.IndexOf('(');
                string s = open < 0 ? call : call.Substring(0, open);
                int dot = s.LastIndexOf('.');
                Type t = Serialization.FindType(s.Substring(0, dot));
                Component target = null;
                for (var tr = owner.transform; tr != null && target == null; tr = tr.parent) target = tr.gameObject.GetComponent(t);
                if (target == null) throw new ArgumentException("No " + t.Name + " at or above " + owner.name + " for " + s);
                if (open < 0) { e.AddPersistentCall(Delegate.CreateDelegate(del, target, s.Substring(dot + 1))); continue; }
                var method = t.GetMethods().First(m => m.Name == s.Substring(dot + 1) && m.GetParameters().Length == 1);
                Type argType = method.GetParameters()[0].ParameterType;
                string text = call.Substring(open + 1, call.Length - open - 2);
                object arg = typeof(Object).IsAssignableFrom(argType) ? Reference(text, argType, owner)
                    : argType == typeof(string) ? text : System.Convert.ChangeType(text, argType, CultureInfo.InvariantCulture);
                e.AddPersistentCall((Events.UnityAction)new Events.UnityEventBase.ArgCall { target = target, method = method, arg = arg }.Invoke);
            }
            return e;
        }

        /// <summary>"@path" is an object inside this prefab ("@" alone is its root): below the object being read, else below one above it; anything else is a Resources path.</summary>
        static Object Reference(string text, Type type, GameObject root)
        {
            if (text.StartsWith("@"))
            {
                Transform t = null;
                for (var r = root.transform; r != null && t == null; r = r.parent) t = text.Length == 1 ? r : r.Find(text.Substring(1));
                if (t == null) throw new ArgumentException("No object at " + text + " in prefab " + root.name);
                if (type == typeof(GameObject)) return t.gameObject;
                if (type == typeof(Object)) return t.gameObject;
                var c = t.gameObject.GetComponent(type);
                if (c == null) throw new ArgumentException("No " + type.Name + " at " + text + " in prefab " + root.name);
                return c;
            }
            return Resources.Load(text, type);
        }

        /// <summary>Fills each unset serialized field: Unity objects get a blank child or asset, collections an empty one, plain classes a new instance.</summary>
        internal static void FillBlanks(object target, GameObject owner, int depth)
        {
            if (target.GetType().Assembly == typeof(Object).Assembly) return;
            foreach (var f in Serialization.Fields(target.GetType()))
            {
                if (f.GetValue(target) != null && !(f.GetValue(target) is Object o && o == null)) continue;
                Type type = f.FieldType;
                if (f.FieldType == typeof(string)) f.SetValue(target, "");
                else if (Serialization.ElementType(type) != null) f.SetValue(target, Serialization.NewCollection(type, 0));
                else if (typeof(Object).IsAssignableFrom(type))
                {
                    // A field marked HideInInspector, or one past the depth limit, stays null.
                    // Unity would leave it null whether or not it is hidden.
                    if (f.GetCustomAttribute<HideInInspector>() == null && depth > 0) f.SetValue(target, Blank(type, owner, f.Name, depth));
                }
                else if (Serialization.IsByValue(type) && !type.IsValueType)
                {
                    var value = Activator.CreateInstance(type, true);
                    FillBlanks(value, owner, depth - 1);
                    f.SetValue(target, value);
                }
            }
        }

        static object Blank(Type type, GameObject owner, string name, int depth)
        {
            if (!typeof(Object).IsAssignableFrom(type))
                return type.IsValueType ? Activator.CreateInstance(type) : Serialization.IsByValue(type) ? Activator.CreateInstance(type, true) : null;
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                if (type.IsAbstract || owner == null) return null;
                var child = new GameObject(name);
                child.transform.SetParent(owner.transform, false);
                if (type == typeof(GameObject)) return child;
                var comp = child.AddComponent(type);
                FillBlanks(comp, child, depth - 1);
                return comp;
            }
            if (type.IsAbstract || type == typeof(Object)) return null;
            return Resources.Placeholder(type, name);
        }
    }
}
