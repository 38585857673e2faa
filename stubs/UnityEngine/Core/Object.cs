// Stand-in for the engine: base of everything the engine owns, with the "destroyed object equals null" rule.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum HideFlags
    {
        HideAndDontSave = 13,
    }

    public class Object
    {
        private string m_name = "";
        internal bool m_destroyed;
        internal bool m_destroyQueued;

        public HideFlags hideFlags { get; set; }

        /// A component shares the name of its GameObject, as in the engine.
        public string name
        {
            get
            {
                Component c = this as Component;
                if (c != null && (object)c.m_gameObject != null) return c.m_gameObject.m_name_direct;
                return m_name;
            }
            set
            {
                Component c = this as Component;
                if (c != null && (object)c.m_gameObject != null) { c.m_gameObject.m_name_direct = value; return; }
                m_name = value;
            }
        }

        internal string m_name_direct
        {
            get { return m_name; }
            set { m_name = value ?? ""; }
        }

        // ---- Equality: a destroyed object compares equal to null ----

        private static bool IsNull(Object o)
        {
            return (object)o == null || o.m_destroyed;
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNull(x), yn = IsNull(y);
            if (xn && yn) return true;
            if (xn || yn) return false;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if ((object)o == null && other != null) return false;
            return this == o;
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            if (m_destroyed) return "null";
            return name + " (" + GetType().FullName + ")";
        }

        // ---- Destruction ----

        /// Destroys the object at the end of the current frame.
        public static void Destroy(Object obj)
        {
            if ((object)obj == null || obj.m_destroyed || obj.m_destroyQueued) return;
            if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not allowed. Destroy the GameObject instead.");
                return;
            }
            obj.m_destroyQueued = true;
            Engine.s_destroyQueue.Add(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if ((object)obj == null || obj.m_destroyed) return;
            Engine.DestroyNow(obj);
        }

        /// Marks the root GameObject of obj so that Application.LoadLevel keeps it.
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if ((object)go == null)
            {
                Component c = target as Component;
                if ((object)c != null) go = c.m_gameObject;
            }
            if ((object)go == null) return;
            go.transform.root.gameObject.m_dontDestroyOnLoad = true;
        }

        // ---- Instantiate ----

        public static Object Instantiate(Object original)
        {
            return Engine.InstantiateObject(original, false, default(Vector3), default(Quaternion));
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Engine.InstantiateObject(original, true, position, rotation);
        }

        internal Object CloneShallow()
        {
            return (Object)MemberwiseClone();
        }

        // ---- Finding ----

        public static Object FindObjectOfType(Type type)
        {
            Object[] all = FindObjectsOfType(type);
            return all.Length > 0 ? all[0] : null;
        }

        /// Components (and GameObjects) of the given type on active scene objects, in creation order.
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> result = new List<Object>();
            if (type == null) return result.ToArray();
            if (type.IsAssignableFrom(typeof(GameObject)))
            {
                foreach (GameObject go in Engine.s_objects)
                    if (go.IsInSceneAndActive) result.Add(go);
            }
            foreach (Component c in Engine.s_components)
            {
                if (c.m_destroyed || !type.IsInstanceOfType(c)) continue;
                if (c.m_gameObject.IsInSceneAndActive) result.Add(c);
            }
            return result.ToArray();
        }
    }
}
