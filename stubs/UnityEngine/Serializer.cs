// What Unity's serialized scenes and prefabs do, for the engine stand-in: filling serialized references
// (no scene file exists, so each unset one gets a blank object named after its field), prefab files
// (JSON naming the component class and the few field values a scene would hold) and Instantiate copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    internal static class Serializer
    {
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        /// <summary>The fields Unity would serialize: public or [SerializeField], not static, const or readonly.</summary>
        internal static FieldInfo[] SerializedFields(Type type)
        {
            if (fieldCache.TryGetValue(type, out var f)) return f;
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Object); t = t.BaseType)
                list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => !x.IsInitOnly && !x.IsDefined(typeof(NonSerializedAttribute)) && (x.IsPublic || x.IsDefined(typeof(SerializeField)))
                                && !typeof(Delegate).IsAssignableFrom(x.FieldType)));
            return fieldCache[type] = list.ToArray();
        }

        static bool IsUnityObject(Type t) => typeof(Object).IsAssignableFrom(t);

        /// <summary>
        /// Adds a component. Its fields are set from the prefab node if one is given, the rest are filled
        /// by the serialized-reference rule, and only then does Awake run (for the whole new tree).
        /// </summary>
        internal static Component AddComponent(GameObject go, Type type, JsonElement? node)
        {
            var created = new List<MonoBehaviour>();
            var c = Create(go, type, node, created);
            foreach (var mb in created) Engine.Awaken(mb);
            return c;
        }

        static Component Create(GameObject go, Type type, JsonElement? node, List<MonoBehaviour> created)
        {
            if (type == typeof(Transform) || type == typeof(RectTransform)) return go.transform;
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = go;
            go.components.Add(c);
            if (c is MonoBehaviour mb) created.Add(mb);
            node ??= Template(type);
            if (node.HasValue && node.Value.TryGetProperty("size", out var size))
                ((RectTransform)go.transform).sizeDelta = new Vector2(size[0].GetSingle(), size[1].GetSingle());
            var shape = node.HasValue && node.Value.TryGetProperty("children", out _) ? node : Template(type);
            if (shape.HasValue && shape.Value.TryGetProperty("children", out var children))
                foreach (var child in children.EnumerateArray())
                    NewObject(typeof(GameObject), go, child.TryGetProperty("component", out var cn) ? cn.GetString() : "GameObject", child, created);
            var given = new HashSet<string>();
            if (node.HasValue && node.Value.TryGetProperty("fields", out var fields))
                foreach (var p in fields.EnumerateObject())
                {
                    var fi = SerializedFields(type).FirstOrDefault(x => x.Name == p.Name);
                    // The engine's own components keep some serialized values behind properties (Text.text).
                    var pi = fi == null ? type.GetProperty(p.Name) ?? throw new InvalidDataException($"{type.Name} has no serialized field {p.Name}") : null;
                    if (fi != null) fi.SetValue(c, Value(fi.FieldType, p.Value, go, fi.Name, created));
                    else pi.SetValue(c, Value(pi.PropertyType, p.Value, go, pi.Name, created));
                    given.Add(p.Name);
                }
            foreach (var fi in SerializedFields(type))
                if (!given.Contains(fi.Name)) Fill(c, fi, created);
            return c;
        }

        /// <summary>
        /// The serialized-reference rule: an unset reference gets a new blank child of its type named after
        /// the field, unless a script of that type is already above it in the hierarchy; a null array or
        /// list becomes empty and a null string empty, as Unity's deserializer leaves them.
        /// </summary>
        static void Fill(Component c, FieldInfo fi, List<MonoBehaviour> created)
        {
            Type t = fi.FieldType;
            object value = fi.GetValue(c);
            if (t == typeof(string)) { if (value == null) fi.SetValue(c, ""); return; }
            if (t.IsArray) { if (value == null) fi.SetValue(c, Array.CreateInstance(t.GetElementType(), 0)); return; }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) { if (value == null) fi.SetValue(c, Activator.CreateInstance(t)); return; }
            if (!IsUnityObject(t) || !(value is null) || t.IsAbstract || t.IsInterface) return;
            if (typeof(MonoBehaviour).IsAssignableFrom(t) && t.Assembly != typeof(Object).Assembly)
                for (Transform p = c.transform.parent; p != null; p = p.parent)
                {
                    var above = p.gameObject.FindComponent(t);
                    if (above != null) { fi.SetValue(c, above); return; }
                }
            fi.SetValue(c, NewObject(t, c.gameObject, fi.Name, null, created));
        }

        /// <summary>
        /// A class the game builds from child objects (a character's image layers, say) has its
        /// structure in Resources/Prefabs/&lt;class&gt;.prefab; a blank one of that class takes it.
        /// </summary>
        static JsonElement? Template(Type type)
        {
            if (templates.TryGetValue(type, out var t)) return t;
            string file = Path.Combine(Resources.root, "Prefabs", type.Name + ".prefab");
            return templates[type] = File.Exists(file) ? JsonDocument.Parse(File.ReadAllText(file)).RootElement.Clone() : (JsonElement?)null;
        }
        static readonly Dictionary<Type, JsonElement?> templates = new Dictionary<Type, JsonElement?>();

        static object NewObject(Type t, GameObject parent, string name, JsonElement? node, List<MonoBehaviour> created)
        {
            if (typeof(ScriptableObject).IsAssignableFrom(t) || !(typeof(Component).IsAssignableFrom(t) || t == typeof(GameObject)))
            {
                var o = (Object)Activator.CreateInstance(t, true);
                o.name = name;
                return o;
            }
            if (node.HasValue && node.Value.TryGetProperty("name", out var n)) name = n.GetString();
            var go = new GameObject(name, parent.isAsset);
            // A node may name a part made before it to go under ("parent": "picture"), as a view nests its parts.
            Transform under = parent.transform;
            if (node.HasValue && node.Value.TryGetProperty("parent", out var up)) foreach (var part in up.GetString().Split('/')) under = under.Find(part);
            go.transform.SetParent(under, false);
            if (node.HasValue && node.Value.TryGetProperty("active", out var a)) go.active = a.GetBoolean();
            Type ct = node.HasValue && node.Value.TryGetProperty("component", out var cn) ? Engine.FindType(cn.GetString()) : t;
            if (ct == typeof(GameObject)) return go;
            return Create(go, ct, node, created);
        }

        static object Value(Type t, JsonElement v, GameObject go, string name, List<MonoBehaviour> created)
        {
            if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
            {
                Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                var items = v.EnumerateArray().Select((e, i) => Value(et, e, go, $"{name}_{i}", created)).ToList();
                var arr = Array.CreateInstance(et, items.Count);
                for (int i = 0; i < items.Count; i++) arr.SetValue(items[i], i);
                return t.IsArray ? arr : Activator.CreateInstance(t, arr);
            }
            // "." is the owner's own component of that type: a group over all its parts, say.
            if (IsUnityObject(t) && v.ValueKind == JsonValueKind.String && v.GetString() == ".") return go.FindComponent(t) ?? Create(go, t, null, created);
            if (IsUnityObject(t)) return NewObject(t, go, name, v, created);
            if (t.IsEnum) return Enum.Parse(t, v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText());
            if (t == typeof(string)) return v.GetString();
            if (t == typeof(bool)) return v.GetBoolean();
            if (v.ValueKind == JsonValueKind.Object) return JsonSerializer.Deserialize(v.GetRawText(), t, new JsonSerializerOptions { IncludeFields = true });
            return Convert.ChangeType(v.GetRawText(), t, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>Loads a prefab file as an asset: an object tree outside the scene, with no Awake.</summary>
        internal static GameObject LoadPrefab(string file, string name)
        {
            using var doc = JsonDocument.Parse(File.ReadAllText(file));
            var root = doc.RootElement.Clone();
            var go = new GameObject(name, true);
            if (root.TryGetProperty("active", out var a)) go.active = a.GetBoolean();
            var created = new List<MonoBehaviour>();
            if (root.TryGetProperty("component", out var cn)) Create(go, Engine.FindType(cn.GetString()) ?? throw new InvalidDataException("no class " + cn.GetString()), root, created);
            return go;
        }

        /// <summary>Instantiate: copies the tree with its components and serialized field values; references
        /// into the copied tree point at the copies. Awake then runs on the copy.</summary>
        internal static GameObject Clone(GameObject original, Transform parent)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var copy = CopyTree(original, parent, map);
            copy.name = original.name + "(Clone)";
            foreach (var pair in map.ToList())
                if (pair.Key is Component src && !(src is Transform))
                    foreach (var fi in CopiedFields(src.GetType()))
                        fi.SetValue(pair.Value, Remap(fi.GetValue(src), map));
            foreach (var mb in map.Values.OfType<MonoBehaviour>().ToList()) Engine.Awaken(mb);
            return copy;
        }

        /// <summary>A script's serialized fields; all of an engine component's own values. Events keep
        /// the copy's own (no listener is copied: prefabs hold none).</summary>
        static IEnumerable<FieldInfo> CopiedFields(Type type)
        {
            var fields = type.Assembly != typeof(Object).Assembly ? SerializedFields(type) : EngineFields(type);
            return fields.Where(f => !typeof(UnityEngine.Events.UnityEventBase).IsAssignableFrom(f.FieldType));
        }

        static IEnumerable<FieldInfo> EngineFields(Type type)
        {
            for (Type t = type; t != typeof(Component) && t != typeof(Behaviour); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
        }

        static GameObject CopyTree(GameObject original, Transform parent, Dictionary<object, object> map)
        {
            var go = new GameObject(original.name, false) { active = original.active };
            if (parent != null) go.transform.SetParent(parent, false);
            map[original] = go;
            var from = original.transform;
            var to = go.transform as RectTransform;
            to.localPosition = from.localPosition; to.localRotation = from.localRotation; to.localScale = from.localScale;
            if (from is RectTransform rf) { to.sizeDelta = rf.sizeDelta; to.pivot = rf.pivot; to.anchorMin = rf.anchorMin; to.anchorMax = rf.anchorMax; }
            map[from] = to;
            foreach (var c in original.components.Where(x => !(x is Transform)))
            {
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.gameObject = go;
                go.components.Add(nc);
                if (c is Behaviour b) ((Behaviour)nc).enabledRaw = b.enabled;
                map[c] = nc;
            }
            foreach (Transform child in from.children.ToList()) CopyTree(child.gameObject, go.transform, map);
            return go;
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (map.TryGetValue(value, out var mapped)) return mapped;
            if (value is Array arr && IsUnityObject(arr.GetType().GetElementType()))
            {
                var copy = (Array)arr.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && IsUnityObject(value.GetType().GetGenericArguments()[0]))
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list) copy.Add(Remap(item, map));
                return copy;
            }
            if (value is Array plain) return plain.Clone();
            if (value is IList plainList && value.GetType().IsGenericType) return Activator.CreateInstance(value.GetType(), plainList);
            return value;
        }
    }
}
