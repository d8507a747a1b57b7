// Stand-in for the Unity engine: Instantiate's deep copy and the serializer's defaults for new components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Assembly engine = typeof(Object).Assembly;

        // Scripts (the game's and NGUI's) copy their serialized fields; the engine's own components copy all state.
        static bool IsScript(Type t) { return t.Assembly != engine; }
        static bool Serialized(FieldInfo f)
        {
            return !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
                && !typeof(Delegate).IsAssignableFrom(f.FieldType);
        }
        static IEnumerable<FieldInfo> StateFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Fields))
                    if (IsScript(t) ? Serialized(f) && SerializableType(f.FieldType) : !typeof(Delegate).IsAssignableFrom(f.FieldType) && !f.IsInitOnly)
                        yield return f;
        }
        static bool SerializableType(Type t)
        {
            if (t.IsArray) return SerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return SerializableType(t.GetGenericArguments()[0]);
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t)
                || (t.IsClass && t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null);
        }

        /// <summary>What Unity's serializer gives a null serialized field: an empty array or list, a new [Serializable] object, "".</summary>
        internal static void SerializerDefaults(object obj, int depth = 0)
        {
            // Nested [Serializable] objects stop being filled past depth 6 here, while Unity's
            // serializer allows a depth of 10.
            if (depth > 6) return;
            for (Type t = obj.GetType(); t != null && IsScript(t); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (!Serialized(f) || f.GetValue(obj) != null || !SerializableType(f.FieldType)) continue;
                    Type ft = f.FieldType;
                    if (ft == typeof(string)) f.SetValue(obj, "");
                    else if (ft.IsArray) f.SetValue(obj, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(obj, Activator.CreateInstance(ft));
                    else if (ft.IsClass && !typeof(Object).IsAssignableFrom(ft))
                    {
                        object v = Activator.CreateInstance(ft);
                        f.SetValue(obj, v);
                        SerializerDefaults(v, depth + 1);
                    }
                }
        }

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            // An Object that is neither a GameObject nor a Component, such as a TextAsset, throws
            // InvalidCastException here, while Unity can also instantiate such assets.
            var srcGo = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var made = new List<Component>();
            GameObject copy = CopyTree(srcGo, null, map, made);
            copy.name = srcGo.name + "(Clone)";
            if (position.HasValue) { copy.transform.position = position.Value; copy.transform.rotation = rotation.Value; }
            foreach (Component c in made)
            {
                Component src = (Component)map[c];
                foreach (FieldInfo f in StateFields(c.GetType())) f.SetValue(c, Copy(f.GetValue(src), map, IsScript(f.DeclaringType)));
                if (IsScript(c.GetType())) SerializerDefaults(c);
            }
            foreach (Component c in made) Engine.Added(c);
            object result;
            return map.TryGetValue(original, out result) ? (Object)result : copy;
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map, List<Component> made)
        {
            var go = new GameObject(src.name, false) { active = src.active, tag = src.tag, layer = src.layer };
            map[src] = go;
            map[src.transform] = go.transform;
            map[go] = src;
            map[go.transform] = src.transform;
            Transform t = go.transform;
            if (parent != null) { parent.children.Add(t); SetParentField(t, parent); }
            t.localPosition = src.transform.localPosition;
            t.localRotation = src.transform.localRotation;
            t.localScale = src.transform.localScale;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = go;
                go.components.Add(n);
                map[c] = n;
                map[n] = c;
                made.Add(n);
            }
            Engine.Register(go);
            foreach (Transform ch in src.transform.children) CopyTree(ch.gameObject, t, map, made);
            return go;
        }
        static readonly FieldInfo parentField = typeof(Transform).GetField("parentTr", BindingFlags.Instance | BindingFlags.NonPublic);
        static void SetParentField(Transform t, Transform parent) { parentField.SetValue(t, parent); }

        static object Copy(object v, Dictionary<object, object> map, bool script)
        {
            if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum || v is Delegate) return v;
            object m;
            if (v is Object) return map.TryGetValue(v, out m) ? m : v;
            Type t = v.GetType();
            if (t.IsValueType) return v;
            if (map.TryGetValue(v, out m) && !(m is Object)) return m;
            if (v is Array)
            {
                var a = (Array)v;
                var n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(Copy(a.GetValue(i), map, script), i);
                return n;
            }
            if (v is IList && t.IsGenericType)
            {
                var n = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) n.Add(Copy(e, map, script));
                return n;
            }
            // A nested object whose type lacks [Serializable] is shared by reference with the
            // original here, while Unity does not serialize such a field, so its copy keeps what
            // its constructor gives it.
            if (script && !t.IsSerializable) return v;
            if (v is IDictionary && t.IsGenericType)
            {
                var n = (IDictionary)Activator.CreateInstance(t);
                foreach (DictionaryEntry e in (IDictionary)v) n[e.Key] = Copy(e.Value, map, script);
                return n;
            }
            object c = Activator.CreateInstance(t, true);
            map[v] = c;
            for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
                foreach (FieldInfo f in bt.GetFields(Fields))
                    if (!script || Serialized(f)) f.SetValue(c, Copy(f.GetValue(v), map, script));
            return c;
        }
    }
}
