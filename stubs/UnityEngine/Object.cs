// Stand-in for the Unity engine (UnityEngine): the base Object with Unity's null semantics, Destroy and
// Instantiate (a clone of the whole hierarchy with its serialized fields), and the script attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        readonly int id = ++nextId;
        internal bool destroyed;
        string objectName = string.Empty;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public int GetInstanceID() { return id; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public override bool Equals(object other)
        {
            if (other == null) return IsNull(this);
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode() { return id; }

        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        /// <summary>Takes effect at the end of the frame (or after t seconds of game time).</summary>
        public static void Destroy(Object obj, float t) { if (!IsNull(obj)) Engine.ScheduleDestroy(obj, t); }

        public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) Engine.DestroyNow(obj); }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject go in Engine.LiveObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (go is T g) found.Add(g);
                foreach (Component c in go.components) if (c is T t && !c.destroyed) found.Add(t);
            }
            return found.ToArray();
        }

        public static Object Instantiate(Object original)
        {
            Transform t = TransformOf(original);
            return Clone(original, t.position, t.rotation);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Clone(original, position, rotation);
        }

        static Transform TransformOf(Object original)
        {
            if (original is GameObject go) return go.transform;
            if (original is Component c) return c.transform;
            throw new ArgumentException("The Object you want to instantiate is null or not a GameObject or Component.");
        }

        static Object Clone(Object original, Vector3 position, Quaternion rotation)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = TransformOf(original).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>();
            Engine.BeginDefer();
            GameObject copy;
            try
            {
                copy = CopyHierarchy(source, null, map);
                foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
                    if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map);
                foreach (object clone in new List<object>(map.Values))
                    if (clone is Component c && !(c is Transform)) Engine.ComponentAdded(c);
                copy.name = source.name + "(Clone)";
                copy.transform.localPosition = position;
                copy.transform.localRotation = rotation;
            }
            finally { Engine.EndDefer(); }
            return (Object)map[original];
        }

        static GameObject CopyHierarchy(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(source.name, source.transform.GetType());
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.activeSelfRaw = source.activeSelf;
            Transform.CopyLocal(source.transform, copy.transform);
            if (parent != null) copy.transform.AttachLocal(parent);
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                map[c] = copy.AttachNew(c.GetType());
            }
            foreach (Transform child in source.transform.children.ToArray())
                CopyHierarchy(child.gameObject, copy.transform, map);
            return copy;
        }

        static readonly Dictionary<Type, List<FieldInfo>> serializedFields = new Dictionary<Type, List<FieldInfo>>();

        /// <summary>The fields Unity serializes: public ones and [SerializeField] private ones.</summary>
        internal static List<FieldInfo> SerializedFields(Type type, bool all)
        {
            if (!all && serializedFields.TryGetValue(type, out List<FieldInfo> cached)) return cached;
            List<FieldInfo> fields = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (all || f.IsPublic || f.IsDefined(typeof(SerializeField), true)) fields.Add(f);
                }
            }
            if (!all) serializedFields[type] = fields;
            return fields;
        }

        /// <summary>
        /// As Unity's serializer leaves them: no serialized string, array, list or serializable class
        /// field is null.
        /// </summary>
        internal static void InitSerialized(object target, int depth = 0)
        {
            if (depth > 7) return;
            foreach (FieldInfo f in SerializedFields(target.GetType(), !(target is Object)))
            {
                if (f.GetValue(target) != null) continue;
                Type t = f.FieldType;
                object value = null;
                if (t == typeof(string)) value = string.Empty;
                else if (t.IsArray) value = Array.CreateInstance(t.GetElementType(), 0);
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) value = Activator.CreateInstance(t);
                else if (t.IsClass && !typeof(Object).IsAssignableFrom(t) && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false))
                {
                    value = Activator.CreateInstance(t, true);
                    InitSerialized(value, depth + 1);
                }
                if (value != null) f.SetValue(target, value);
            }
        }

        static void CopyFields(object source, object target, Dictionary<object, object> map)
        {
            // For a [Serializable] class that is not an Object, this copies every instance field
            // that is neither readonly nor [NonSerialized], including private fields without
            // [SerializeField]. InitSerialized fills that same wider set. Unity serializes only
            // public and [SerializeField] fields in such classes too.
            bool all = !(source is Object);
            foreach (FieldInfo f in SerializedFields(source.GetType(), all))
            {
                object value = f.GetValue(source);
                if (CopyValue(value, f.FieldType, map, out object copied)) f.SetValue(target, copied);
            }
        }

        /// <summary>References into the cloned hierarchy point at the clone; other Objects are shared.</summary>
        static bool CopyValue(object value, Type type, Dictionary<object, object> map, out object copied)
        {
            copied = value;
            if (value == null || value is string || type.IsPrimitive || type.IsEnum) return true;
            if (value is Object o)
            {
                if (map.TryGetValue(o, out object mapped)) copied = mapped;
                return true;
            }
            // Delegate fields are carried over to the clone, and a delegate aimed at an object of
            // the copied hierarchy is re-aimed at its copy. Unity does not serialize delegates, so
            // its Instantiate leaves such fields at their defaults.
            if (value is Delegate d)
            {
                copied = RemapDelegate(d, map);
                return true;
            }
            if (value is Array array)
            {
                Type element = type.GetElementType() ?? typeof(object);
                Array result = Array.CreateInstance(element, array.Length);
                for (int i = 0; i < array.Length; i++)
                    if (CopyValue(array.GetValue(i), element, map, out object e)) result.SetValue(e, i);
                copied = result;
                return true;
            }
            Type vt = value.GetType();
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type element = vt.GetGenericArguments()[0];
                IList list = (IList)Activator.CreateInstance(vt);
                foreach (object item in (IList)value)
                    list.Add(CopyValue(item, element, map, out object e) ? e : null);
                copied = list;
                return true;
            }
            if (vt.IsValueType && vt.Namespace == "UnityEngine") return true;
            if (vt.IsDefined(typeof(SerializableAttribute), false))
            {
                object clone = Activator.CreateInstance(vt, true);
                CopyFields(value, clone, map);
                copied = clone;
                return true;
            }
            return false;
        }

        static Delegate RemapDelegate(Delegate d, Dictionary<object, object> map)
        {
            Delegate result = null;
            foreach (Delegate single in d.GetInvocationList())
            {
                Delegate one = single;
                if (single.Target != null && map.TryGetValue(single.Target, out object target))
                    one = Delegate.CreateDelegate(single.GetType(), target, single.Method);
                result = Delegate.Combine(result, one);
            }
            return result;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type m_Type0;
        /// <summary>
        /// There is only a one-type constructor, while Unity's RequireComponent also takes two or
        /// three types.
        /// </summary>
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }
}
