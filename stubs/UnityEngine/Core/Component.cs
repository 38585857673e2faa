// Stand-in for the engine: components, behaviours and script behaviours.
using System;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1,
    }

    public class Component : Object
    {
        internal GameObject m_gameObject;
        internal bool m_awoken;     // Awake has been called (or the component needs none)
        internal bool m_live;       // OnEnable has been called and OnDisable not since
        internal bool m_started;    // Start has been called
        internal bool m_deferred;   // created inside a scene build or a clone; Awake waits
        internal bool m_awaking;    // inside its own Awake

        public GameObject gameObject { get { return m_gameObject; } }
        /// <summary>
        /// A destroyed component still returns its object's transform here, whereas the engine
        /// throws MissingReferenceException.
        /// </summary>
        public Transform transform { get { return (object)m_gameObject == null ? null : m_gameObject.transform; } }

        public Renderer renderer { get { return GetComponent(typeof(Renderer)) as Renderer; } }
        public Light light { get { return GetComponent(typeof(Light)) as Light; } }
        public Camera camera { get { return GetComponent(typeof(Camera)) as Camera; } }
        public Animation animation { get { return GetComponent(typeof(Animation)) as Animation; } }
        public Collider collider { get { return GetComponent(typeof(Collider)) as Collider; } }
        public Rigidbody rigidbody { get { return GetComponent(typeof(Rigidbody)) as Rigidbody; } }

        public Component GetComponent(Type type) { return m_gameObject.GetComponent(type); }
        public Component GetComponentInChildren(Type type) { return m_gameObject.GetComponentInChildren(type); }
        public Component[] GetComponents(Type type) { return m_gameObject.GetComponents(type); }
        public Component[] GetComponentsInChildren(Type type) { return m_gameObject.GetComponentsInChildren(type, false); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return m_gameObject.GetComponentsInChildren(type, includeInactive); }

        // ---- Messages by name ----

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            bool found = Engine.Deliver(m_gameObject, methodName, null, false);
            if (!found && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void SendMessageUpwards(string methodName)
        {
            bool found = false;
            for (Transform t = transform; (object)t != null; t = t.m_parent)
                found |= Engine.Deliver(t.m_gameObject, methodName, null, false);
            if (!found)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void BroadcastMessage(string methodName)
        {
            Broadcast(methodName, null, false, SendMessageOptions.RequireReceiver);
        }

        public void BroadcastMessage(string methodName, object parameter)
        {
            Broadcast(methodName, parameter, true, SendMessageOptions.RequireReceiver);
        }

        public void BroadcastMessage(string methodName, SendMessageOptions options)
        {
            Broadcast(methodName, null, false, options);
        }

        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            Broadcast(methodName, parameter, true, options);
        }

        private void Broadcast(string methodName, object arg, bool hasArg, SendMessageOptions options)
        {
            bool found = false;
            foreach (GameObject go in Engine.Subtree(m_gameObject))
                found |= Engine.Deliver(go, methodName, arg, hasArg);
            if (!found && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }
    }

    public class Behaviour : Component
    {
        internal bool m_enabled = true;

        /// Enabling fires OnEnable (Awake first if never awoken) and disabling fires OnDisable, on an active GameObject.
        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                Engine.RefreshState(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// Calls the named method of this behaviour after the given seconds of scaled game time.
        public void Invoke(string methodName, float time)
        {
            Engine.AddInvoke(this, methodName, time);
        }

        public void CancelInvoke()
        {
            Engine.CancelInvokes(this, null);
        }

        public void CancelInvoke(string methodName)
        {
            Engine.CancelInvokes(this, methodName);
        }

        public bool IsInvoking(string methodName)
        {
            return Engine.IsInvoking(this, methodName);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
