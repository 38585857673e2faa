// Stand-in for the engine: scene objects holding a Transform and components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal Transform m_transform;
        internal bool m_active = true;
        internal bool m_dontDestroyOnLoad;
        internal bool m_dying;      // being destroyed: its messages are under way
        internal bool m_isAsset;    // a prefab made by the host: outside the scene, never alive
        private string m_tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            m_name_direct = name;
            m_transform = new Transform();
            Engine.Attach(this, m_transform);
            Engine.s_objects.Add(this);
        }

        public Transform transform { get { return m_transform; } }
        public GameObject gameObject { get { return this; } }

        public string tag
        {
            get { return m_tag; }
            // Any string is stored as the tag here, and null becomes "Untagged"; Unity instead
            // throws when the tag is not defined in the tag manager.
            set { m_tag = value ?? "Untagged"; }
        }

        /// <summary>
        /// Any int is stored here, while Unity rejects layers outside 0 to 31.
        /// </summary>
        public int layer { get; set; }

        /// The object's own flag. Setting it flips only this object; children keep their own flags
        /// but stop being alive while an ancestor is inactive.
        public bool active
        {
            get { return m_active; }
            set
            {
                if (m_active == value) return;
                m_active = value;
                Engine.RefreshSubtree(this);
            }
        }

        public void SetActiveRecursively(bool state)
        {
            foreach (GameObject go in Engine.Subtree(this)) go.m_active = state;
            Engine.RefreshSubtree(this);
        }

        /// Own flag and every ancestor's flag set.
        internal bool activeInHierarchy
        {
            get
            {
                for (Transform t = m_transform; (object)t != null; t = t.m_parent)
                    if (!t.m_gameObject.m_active) return false;
                return true;
            }
        }

        internal bool IsInSceneAndActive
        {
            get { return !m_destroyed && !m_isAsset && activeInHierarchy; }
        }

        public Renderer renderer { get { return GetComponent(typeof(Renderer)) as Renderer; } }
        public Collider collider { get { return GetComponent(typeof(Collider)) as Collider; } }
        public Animation animation { get { return GetComponent(typeof(Animation)) as Animation; } }
        public ParticleEmitter particleEmitter { get { return GetComponent(typeof(ParticleEmitter)) as ParticleEmitter; } }
        public Camera camera { get { return GetComponent(typeof(Camera)) as Camera; } }
        public Rigidbody rigidbody { get { return GetComponent(typeof(Rigidbody)) as Rigidbody; } }

        // ---- Components ----

        public Component GetComponent(Type type)
        {
            if (type == null) return null;
            foreach (Component c in m_components)
                if (!c.m_destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public Component GetComponent(string type)
        {
            Type t = Engine.ResolveComponentType(type);
            return t == null ? null : GetComponent(t);
        }

        public Component[] GetComponents(Type type)
        {
            List<Component> result = new List<Component>();
            foreach (Component c in m_components)
                if (!c.m_destroyed && type.IsInstanceOfType(c)) result.Add(c);
            return result.ToArray();
        }

        /// First component of the type on this object or its children (depth first), active objects only.
        public Component GetComponentInChildren(Type type)
        {
            foreach (GameObject go in Engine.Subtree(this))
            {
                if (!go.activeInHierarchy) continue;
                Component c = go.GetComponent(type);
                if ((object)c != null) return c;
            }
            return null;
        }

        public Component[] GetComponentsInChildren(Type type)
        {
            return GetComponentsInChildren(type, false);
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            List<Component> result = new List<Component>();
            foreach (GameObject go in Engine.Subtree(this))
            {
                if (!includeInactive && !go.activeInHierarchy) continue;
                foreach (Component c in go.m_components)
                    if (!c.m_destroyed && type.IsInstanceOfType(c)) result.Add(c);
            }
            return result.ToArray();
        }

        public Component AddComponent(Type componentType)
        {
            return Engine.AddComponent(this, componentType);
        }

        public Component AddComponent(string className)
        {
            Type t = Engine.ResolveComponentType(className);
            if (t == null)
            {
                Debug.LogError("AddComponent: class '" + className + "' not found");
                return null;
            }
            return Engine.AddComponent(this, t);
        }

        // ---- Finding ----

        /// Finds an active object by name, or by a path "A/B/C" through the hierarchy
        /// (a leading '/' means A must be a root).
        public static GameObject Find(string name)
        {
            if (name == null) return null;
            if (name.IndexOf('/') < 0)
            {
                foreach (GameObject go in Engine.s_objects)
                    if (go.m_name_direct == name && go.IsInSceneAndActive) return go;
                return null;
            }
            bool rooted = name.StartsWith("/");
            string[] parts = name.Trim('/').Split('/');
            string last = parts[parts.Length - 1];
            foreach (GameObject go in Engine.s_objects)
            {
                if (go.m_name_direct != last || !go.IsInSceneAndActive) continue;
                Transform t = go.m_transform;
                bool ok = true;
                for (int i = parts.Length - 2; i >= 0; i--)
                {
                    t = t.m_parent;
                    if ((object)t == null || t.m_gameObject.m_name_direct != parts[i]) { ok = false; break; }
                }
                if (ok && rooted && (object)t.m_parent != null) ok = false;
                if (ok) return go;
            }
            return null;
        }

        public static GameObject FindWithTag(string tag)
        {
            return FindGameObjectWithTag(tag);
        }

        /// <summary>
        /// An undefined tag gives null in this stub, unlike Unity, which throws because the tag is
        /// not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in Engine.s_objects)
                if (go.m_tag == tag && go.IsInSceneAndActive) return go;
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> result = new List<GameObject>();
            foreach (GameObject go in Engine.s_objects)
                if (go.m_tag == tag && go.IsInSceneAndActive) result.Add(go);
            return result.ToArray();
        }
    }
}
