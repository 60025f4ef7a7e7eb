// Stand-in for the Unity engine: Instantiate's copy of a GameObject hierarchy with its components and fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Copies a hierarchy: new GameObjects and components (each built by its constructor), every
    /// instance field of each component copied from the source, base-class and private fields
    /// too. References to objects and components inside the copied hierarchy point at the copies;
    /// arrays, List&lt;T&gt; and [Serializable] classes are copied (as the engine's serializer
    /// gives each copy its own), other references are shared, delegates are not copied.
    /// Then AfterClone(source) is called on each copy, and at run time an active copy gets Awake
    /// and OnEnable at once.
    /// </summary>
    internal static class Cloner
    {
        private const BindingFlags FieldFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcRoot = original as GameObject;
            if (srcRoot == null && original is Component) srcRoot = ((Component)original).m_GameObject;
            if (srcRoot == null)
            {
                Object plain = original.ShallowCopy();
                plain.name = original.name + "(Clone)";
                return plain;
            }

            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<GameObject> sources = new List<GameObject>();
            Collect(srcRoot, sources);

            List<GameObject> copies = new List<GameObject>();
            foreach (GameObject src in sources)
            {
                GameObject copy = new GameObject(src.name, true);
                copy.CopyStateFrom(src);
                map[src] = copy;
                copies.Add(copy);
                foreach (Component c in src.m_Components)
                {
                    if (c.m_Destroyed) continue;
                    Component cc = c is Transform ? new Transform() : (Component)Activator.CreateInstance(c.GetType(), true);
                    copy.AttachComponent(cc);
                    map[c] = cc;
                }
            }

            foreach (GameObject src in sources)
            {
                Transform st = src.m_Transform;
                Transform ct = ((GameObject)map[src]).m_Transform;
                ct.m_LocalPosition = st.m_LocalPosition;
                ct.m_LocalRotation = st.m_LocalRotation;
                ct.m_LocalScale = st.m_LocalScale;
                foreach (Transform child in st.m_Children)
                {
                    if (child.m_Destroyed) continue;
                    Transform cc = (Transform)map[child];
                    cc.m_Parent = ct;
                    ct.m_Children.Add(cc);
                }
            }

            GameObject root = (GameObject)map[srcRoot];
            Transform rt = root.m_Transform;
            rt.m_LocalPosition = position ?? srcRoot.m_Transform.position;
            rt.m_LocalRotation = rotation ?? srcRoot.m_Transform.rotation;
            root.name = srcRoot.name + "(Clone)";

            foreach (GameObject src in sources)
            {
                foreach (Component c in src.m_Components)
                {
                    if (c.m_Destroyed || c is Transform) continue;
                    Component cc = (Component)map[c];
                    Behaviour b = c as Behaviour;
                    if (b != null) ((Behaviour)cc).m_Enabled = b.m_Enabled;
                    CopyFields(c, cc, c.GetType(), map);
                }
            }

            foreach (GameObject copy in copies)
            {
                Scene.RegisterGameObject(copy);
                foreach (Component cc in copy.m_Components) Scene.RegisterComponent(cc);
            }
            foreach (GameObject src in sources)
            {
                foreach (Component c in src.m_Components)
                    if (!c.m_Destroyed) ((Component)map[c]).AfterClone(c);
            }
            if (root.m_ActiveSelf) Scene.ActiveInHierarchyChanged(root, true);
            return original is GameObject ? root : (Object)map[original];
        }

        private static void Collect(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (Transform child in go.m_Transform.m_Children)
                if (!child.m_Destroyed) Collect(child.m_GameObject, into);
        }

        private static bool IsEngineBase(Type t)
        {
            return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour)
                || t == typeof(MonoBehaviour) || t == typeof(Transform) || t == typeof(object);
        }

        private static FieldInfo[] FieldsOf(Type type)
        {
            FieldInfo[] fields;
            if (s_Fields.TryGetValue(type, out fields)) return fields;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && !IsEngineBase(t); t = t.BaseType)
            {
                // Fields that Unity would not serialize, such as private ones without
                // SerializeField or readonly ones, are copied here as well; Unity's Instantiate
                // copies only serialized fields.
                foreach (FieldInfo f in t.GetFields(FieldFlags))
                    if (!typeof(Delegate).IsAssignableFrom(f.FieldType)) list.Add(f);
            }
            fields = list.ToArray();
            s_Fields[type] = fields;
            return fields;
        }

        private static void CopyFields(object src, object dst, Type type, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in FieldsOf(type))
                f.SetValue(dst, CopyValue(f.GetValue(src), map));
        }

        private static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value == null || value is string || value.GetType().IsValueType) return value;
            object mapped;
            if (map.TryGetValue(value, out mapped)) return mapped;
            if (value is Object) return value;
            Type type = value.GetType();
            if (type.IsArray)
            {
                Array src = (Array)value;
                // Unity does not serialize arrays of more than one dimension, so its copy keeps
                // what the constructor set; here such an array is cloned shallowly, its elements
                // shared.
                if (src.Rank != 1) return src.Clone();
                Array arr = Array.CreateInstance(type.GetElementType(), src.Length);
                for (int i = 0; i < src.Length; i++) arr.SetValue(CopyValue(src.GetValue(i), map), i);
                return arr;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList src = (IList)value;
                IList list = (IList)Activator.CreateInstance(type, src.Count);
                foreach (object item in src) list.Add(CopyValue(item, map));
                return list;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != typeof(object).Assembly)
            {
                object copy = RuntimeHelpers.GetUninitializedObject(type);
                // Recording the copy first keeps a shared instance shared and lets cycles end;
                // Unity's serializer stores a plain serializable class inline by value, so two
                // fields naming one instance get two copies there.
                map[value] = copy;
                CopyFields(value, copy, type, map);
                return copy;
            }
            // Other reference types, a Dictionary for example, stay shared between source and copy
            // here; Unity does not serialize them, so its copy keeps what the constructor set.
            return value;
        }
    }
}
