// Stand-in for the engine: the host-facing runtime (object registry, life cycle, messages, invokes, frame loop).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    /// What a host (the player program or a test) drives: frames, scene builds, reset.
    public static partial class Engine
    {
        // ---- Host-facing state ----

        /// Real seconds per frame (Time.deltaTime is this times Time.timeScale).
        public static float frameStep = 0.05f;

        /// Builds a scene by name when Application.LoadLevel runs (inside BeginScene/EndScene).
        public static Action<string> SceneLoader;

        /// Receives the log lines: "LOG: ", "ERROR: ", "EXCEPTION: ", "OPENURL: ", "EXTERNALCALL: ".
        public static TextWriter Output = Console.Out;

        /// Exceptions thrown by game messages (caught and logged, as the engine does).
        public static List<Exception> Exceptions = new List<Exception>();

        /// URLs passed to Application.OpenURL.
        public static List<string> OpenedUrls = new List<string>();

        // ---- Media hooks (implemented in Media/Engine.Media.cs) ----

        static partial void MediaFrameStart();
        static partial void MediaAfterFixedUpdate();
        static partial void MediaAnimate(float dt);
        static partial void MediaBeforeGUI();
        static partial void MediaAfterGUI();
        static partial void MediaReset();

        // ---- Registry ----

        internal static readonly List<GameObject> s_objects = new List<GameObject>();
        internal static readonly List<Component> s_components = new List<Component>();
        internal static readonly List<Object> s_destroyQueue = new List<Object>();
        internal static readonly List<Component> s_pending = new List<Component>();
        internal static int s_deferDepth;
        internal static string s_pendingLevel;
        private static double s_time, s_realtime;

        private static readonly Assembly s_engineAssembly = typeof(Object).Assembly;

        // =====================================================================
        // Frame
        // =====================================================================

        /// Runs one frame: input edges, time, invokes, Start, FixedUpdate (unless paused), Update, LateUpdate,
        /// animation, OnGUI, end-of-frame destruction and a pending LoadLevel.
        public static void Frame()
        {
            MediaFrameStart();
            Input.BeginFrame();

            float dt = frameStep * Time.timeScale;
            Time.deltaTime = dt;
            s_time += dt;
            // Real time advances by exactly frameStep each frame, however much time actually
            // passes, whereas the engine's realtimeSinceStartup follows the wall clock.
            s_realtime += frameStep;
            Time.time = (float)s_time;
            Time.realtimeSinceStartup = (float)s_realtime;

            RunInvokes();
            RunStarts();
            // Fixed steps follow game time: none run while it stands still (timeScale 0).
            if (dt > 0f)
            {
                // FixedUpdate runs at most once per frame here and shares the frame's deltaTime,
                // whereas the engine runs it zero or more times a frame in steps of
                // Time.fixedDeltaTime.
                RunPass("FixedUpdate");
                MediaAfterFixedUpdate();
            }
            RunStarts();
            RunPass("Update");
            RunPass("LateUpdate");
            MediaAnimate(Time.deltaTime);

            Vector3 mouse = Input.mousePosition;
            Event e = new Event();
            e.mousePosition = new Vector2(mouse.x, Screen.height - mouse.y);
            Event.current = e;
            MediaBeforeGUI();
            // OnGUI is called once per frame, with one Event that holds only the mouse position,
            // whereas the engine calls it once for each GUI event (layout, repaint and each input
            // event), usually several times a frame.
            RunPass("OnGUI");
            MediaAfterGUI();

            ProcessDestroyQueue();
            ProcessPendingLoad();
            Input.EndFrame();
        }

        private static void RunStarts()
        {
            for (int guard = 0; guard < 100; guard++)
            {
                bool any = false;
                foreach (Component c in s_components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if ((object)mb == null || mb.m_destroyed || !mb.m_live || mb.m_started) continue;
                    mb.m_started = true;
                    any = true;
                    SendLifeMessage(mb, "Start");
                }
                if (!any) break;
            }
        }

        private static void RunPass(string message)
        {
            foreach (Component c in s_components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if ((object)mb == null || mb.m_destroyed || !mb.m_live || !mb.m_started) continue;
                SendLifeMessage(mb, message);
            }
        }

        // =====================================================================
        // Scene building, reset, application events
        // =====================================================================

        /// Starts a scene build: Awake/OnEnable of everything created until EndScene waits,
        /// so the host can set inspector fields first.
        public static void BeginScene()
        {
            s_deferDepth++;
        }

        /// Ends a scene build: per component in creation order, Awake then OnEnable (active objects only).
        public static void EndScene()
        {
            if (s_deferDepth == 0) return;
            s_deferDepth--;
            if (s_deferDepth == 0) FlushPending();
        }

        /// Turns a host-built object tree into a prefab: outside the scene (no Find, no messages,
        /// kept by LoadLevel) and never alive, for Object.Instantiate to copy. Call it before
        /// EndScene (or on an inactive tree) so that it never wakes.
        public static void MakePrefab(GameObject root)
        {
            if ((object)root == null) return;
            foreach (GameObject go in Subtree(root))
            {
                go.m_isAsset = true;
                foreach (Component c in go.m_components) c.m_live = false;
            }
        }

        /// Sends OnApplicationQuit to every behaviour on an active object.
        public static void Quit()
        {
            Broadcast("OnApplicationQuit", null, false);
        }

        /// Sends OnApplicationPause(paused) to every behaviour on an active object.
        public static void Pause(bool paused)
        {
            Broadcast("OnApplicationPause", paused, true);
        }

        private static void Broadcast(string message, object arg, bool hasArg)
        {
            foreach (GameObject go in s_objects.ToArray())
                Deliver(go, message, arg, hasArg);
        }

        /// For tests: forgets every object at once (no messages) and puts all engine state back to its defaults.
        public static void Reset()
        {
            foreach (GameObject go in s_objects)
            {
                go.m_destroyed = true;
                foreach (Component c in go.m_components) { c.m_destroyed = true; c.m_live = false; }
            }
            foreach (Component c in s_components) { c.m_destroyed = true; c.m_live = false; }
            s_objects.Clear();
            s_components.Clear();
            s_destroyQueue.Clear();
            s_pending.Clear();
            s_deferDepth = 0;
            s_pendingLevel = null;
            s_invokes.Clear();
            s_runningInvokes.Clear();

            PlayerPrefs.Clear();
            Input.ResetState();
            Exceptions.Clear();
            OpenedUrls.Clear();

            s_time = 0; s_realtime = 0;
            Time.time = 0f; Time.deltaTime = 0f; Time.realtimeSinceStartup = 0f; Time.timeScale = 1f;
            frameStep = 0.05f;
            Screen.ResetState();
            Application.ResetState();
            SceneLoader = null;
            Event.current = null;
            Random.ResetSeed();
            MediaReset();
        }

        // =====================================================================
        // Components and life cycle
        // =====================================================================

        internal static void Attach(GameObject go, Component c)
        {
            c.m_gameObject = go;
            go.m_components.Add(c);
            s_components.Add(c);
            if (s_deferDepth > 0)
            {
                c.m_deferred = true;
                s_pending.Add(c);
            }
            else RefreshState(c);
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            if ((object)go == null || go.m_destroyed) return null;
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type.IsInterface)
            {
                Debug.LogError("AddComponent: " + (type == null ? "null" : type.Name) + " is not a component type that can be added");
                return null;
            }
            if (type == typeof(Transform)) return go.transform;
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (req.m_Type0 != null && (object)go.GetComponent(req.m_Type0) == null)
                    AddComponent(go, req.m_Type0);
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            if (type.Assembly != s_engineAssembly) FillSerializedDefaults(c);
            Attach(go, c);
            return c;
        }

        /// As the engine's serializer leaves them on a new script: a public string, array, list or
        /// serializable class field is never null ("" / empty / a new instance).
        private static void FillSerializedDefaults(Component c)
        {
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                Type t = f.FieldType;
                if (!IsSerializedField(f) || f.GetValue(c) != null || typeof(Object).IsAssignableFrom(t)) continue;
                if (t == typeof(string)) f.SetValue(c, string.Empty);
                else if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsClass && t.GetConstructor(Type.EmptyTypes) != null) f.SetValue(c, Activator.CreateInstance(t));
            }
        }

        private static readonly Dictionary<string, Type> s_typeByName = new Dictionary<string, Type>();

        /// A class name as a script names it: a game class (global namespace) or an engine class.
        internal static Type ResolveComponentType(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            Type found;
            if (s_typeByName.TryGetValue(name, out found)) return found;
            Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
            foreach (string full in new[] { name, "UnityEngine." + name })
            {
                foreach (Assembly a in assemblies)
                {
                    if (a.IsDynamic) continue;
                    Type t = null;
                    try { t = a.GetType(full, false); } catch { }
                    if (t != null && typeof(Component).IsAssignableFrom(t))
                    {
                        s_typeByName[name] = t;
                        return t;
                    }
                }
            }
            return null;
        }

        /// The object and all its descendants, depth first, parents before children.
        internal static List<GameObject> Subtree(GameObject root)
        {
            List<GameObject> result = new List<GameObject>();
            if ((object)root != null) AddSubtree(root.m_transform, result);
            return result;
        }

        private static void AddSubtree(Transform t, List<GameObject> result)
        {
            result.Add(t.m_gameObject);
            foreach (Transform child in t.m_children.ToArray()) AddSubtree(child, result);
        }

        internal static void RefreshSubtree(GameObject root)
        {
            foreach (GameObject go in Subtree(root))
                foreach (Component c in go.m_components.ToArray())
                    RefreshState(c);
        }

        private static bool IsAliveObject(GameObject go)
        {
            return !go.m_destroyed && !go.m_dying && !go.m_isAsset && go.activeInHierarchy;
        }

        /// Brings a component's Awake/OnEnable/OnDisable state in line with its object and enabled flag.
        internal static void RefreshState(Component c)
        {
            if (c.m_destroyed || c.m_deferred || c.m_awaking || (object)c.m_gameObject == null) return;
            GameObject go = c.m_gameObject;
            if (!IsAliveObject(go))
            {
                if (c.m_live)
                {
                    c.m_live = false;
                    SendLifeMessage(c, "OnDisable");
                }
                return;
            }
            if (!c.m_awoken)
            {
                c.m_awoken = true;
                c.m_awaking = true;
                try { SendLifeMessage(c, "Awake"); }
                finally { c.m_awaking = false; }
                RefreshState(c);
                return;
            }
            Behaviour b = c as Behaviour;
            bool want = (object)b == null || b.m_enabled;
            if (want && !c.m_live)
            {
                c.m_live = true;
                SendLifeMessage(c, "OnEnable");
            }
            else if (!want && c.m_live)
            {
                c.m_live = false;
                SendLifeMessage(c, "OnDisable");
            }
        }

        private static void FlushPending()
        {
            while (s_pending.Count > 0)
            {
                Component[] list = s_pending.ToArray();
                s_pending.Clear();
                foreach (Component c in list)
                {
                    if (!c.m_deferred) continue;
                    c.m_deferred = false;
                    RefreshState(c);
                }
            }
        }

        // =====================================================================
        // Destruction and level loading
        // =====================================================================

        internal static void DestroyNow(Object o)
        {
            if (o.m_destroyed) return;
            GameObject go = o as GameObject;
            if ((object)go != null) { DestroyGameObject(go); return; }
            Component c = o as Component;
            if ((object)c != null) { DestroyComponent(c); return; }
            o.m_destroyed = true;
        }

        private static void DestroyGameObject(GameObject root)
        {
            if (root.m_destroyed || root.m_dying) return;
            List<GameObject> tree = Subtree(root);
            foreach (GameObject go in tree) go.m_dying = true;
            foreach (GameObject go in tree)
                foreach (Component c in go.m_components.ToArray())
                    if (c.m_live && !c.m_destroyed) { c.m_live = false; SendLifeMessage(c, "OnDisable"); }
            foreach (GameObject go in tree)
                foreach (Component c in go.m_components.ToArray())
                    if (c.m_awoken && !c.m_destroyed) SendLifeMessage(c, "OnDestroy");

            tree = Subtree(root);
            root.m_transform.SetParentRaw(null);
            foreach (GameObject go in tree)
            {
                go.m_destroyed = true;
                foreach (Component c in go.m_components)
                {
                    c.m_destroyed = true;
                    c.m_live = false;
                    c.m_deferred = false;
                }
            }
            s_objects.RemoveAll(g => g.m_destroyed);
            s_components.RemoveAll(c => c.m_destroyed);
            s_pending.RemoveAll(c => c.m_destroyed);
            s_invokes.RemoveAll(e => e.target.m_destroyed);
        }

        private static void DestroyComponent(Component c)
        {
            if (c is Transform)
            {
                Debug.LogError("Destroying the transform component is not allowed. Destroy the GameObject instead.");
                return;
            }
            if (c.m_live) { c.m_live = false; SendLifeMessage(c, "OnDisable"); }
            if (c.m_awoken && !c.m_destroyed) SendLifeMessage(c, "OnDestroy");
            c.m_destroyed = true;
            c.m_deferred = false;
            if ((object)c.m_gameObject != null) c.m_gameObject.m_components.Remove(c);
            s_components.Remove(c);
            s_pending.Remove(c);
            s_invokes.RemoveAll(e => (object)e.target == (object)c);
        }

        private static void ProcessDestroyQueue()
        {
            for (int guard = 0; guard < 100 && s_destroyQueue.Count > 0; guard++)
            {
                Object[] list = s_destroyQueue.ToArray();
                s_destroyQueue.Clear();
                foreach (Object o in list)
                {
                    o.m_destroyQueued = false;
                    if (!o.m_destroyed) DestroyNow(o);
                }
            }
        }

        private static void ProcessPendingLoad()
        {
            string level = s_pendingLevel;
            if (level == null) return;
            s_pendingLevel = null;
            if (SceneLoader == null)
            {
                Debug.LogError("Level '" + level + "' couldn't be loaded: the host has no scene loader (Engine.SceneLoader).");
                return;
            }
            foreach (GameObject go in s_objects.ToArray())
            {
                if (go.m_destroyed || (object)go.m_transform.m_parent != null) continue;
                if (go.m_dontDestroyOnLoad || go.m_isAsset) continue;
                DestroyGameObject(go);
            }
            Application.loadedLevelName = level;
            BeginScene();
            try { SceneLoader(level); }
            finally { EndScene(); }
            ProcessDestroyQueue();
        }

        // =====================================================================
        // Instantiate
        // =====================================================================

        internal static Object InstantiateObject(Object original, bool place, Vector3 position, Quaternion rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject;
            if ((object)srcGo == null && original is Component) srcGo = ((Component)original).m_gameObject;
            if ((object)srcGo == null)
            {
                Object copy = original.CloneShallow();
                copy.m_destroyed = false;
                copy.m_destroyQueued = false;
                copy.name = original.name + "(Clone)";
                return copy;
            }

            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<Component> sources = new List<Component>();
            GameObject clone;
            s_deferDepth++;
            try
            {
                clone = CloneTree(srcGo, null, map, sources);
                clone.m_name_direct = srcGo.m_name_direct + "(Clone)";
                Transform ct = clone.m_transform, st = srcGo.m_transform;
                ct.localScale = st.localScale;
                ct.position = place ? position : st.position;
                ct.rotation = place ? rotation : st.rotation;
                Dictionary<object, object> memo = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
                foreach (Component src in sources)
                    CopyComponentFields(src, (Component)map[src], map, memo);
            }
            finally
            {
                s_deferDepth--;
            }
            // A clone made during a scene build keeps its Awake and OnEnable until EndScene,
            // whereas the engine runs an active clone's Awake before Instantiate returns.
            if (s_deferDepth == 0) FlushPending();
            if (original is GameObject) return clone;
            Object mapped;
            return map.TryGetValue(original, out mapped) ? mapped : clone;
        }

        private static GameObject CloneTree(GameObject src, GameObject parent, Dictionary<Object, Object> map, List<Component> sources)
        {
            GameObject go = new GameObject(src.m_name_direct);
            go.m_active = src.m_active;
            go.tag = src.tag;
            go.layer = src.layer;
            go.hideFlags = src.hideFlags;
            map[src] = go;
            map[src.m_transform] = go.m_transform;
            Transform t = go.m_transform, s = src.m_transform;
            if ((object)parent != null) t.SetParentRaw(parent.m_transform);
            t.localPosition = s.localPosition;
            t.localRotation = s.localRotation;
            t.localScale = s.localScale;
            foreach (Component c in src.m_components.ToArray())
            {
                if (c is Transform || c.m_destroyed) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                Attach(go, n);
                map[c] = n;
                sources.Add(c);
            }
            foreach (Transform child in s.m_children.ToArray())
                CloneTree(child.m_gameObject, go, map, sources);
            return go;
        }

        private const BindingFlags InstanceFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// Engine components: every field, containers and engine-owned objects deep-copied.
        /// Scripts: a fresh instance (initialisers ran) gets the serialized fields, as the engine
        /// copies them: public, not readonly, not [NonSerialized], of a serializable type.
        /// References to objects inside the copied tree point into the copy.
        private static void CopyComponentFields(Component src, Component dst, Dictionary<Object, Object> map, Dictionary<object, object> memo)
        {
            Behaviour sb = src as Behaviour;
            if ((object)sb != null) ((Behaviour)dst).m_enabled = sb.m_enabled;
            dst.hideFlags = src.hideFlags;
            for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                bool engine = t.Assembly == s_engineAssembly;
                foreach (FieldInfo f in t.GetFields(InstanceFields))
                {
                    if (f.IsLiteral) continue;
                    if (!engine && !IsSerializedField(f)) continue;
                    f.SetValue(dst, CopyValue(f.GetValue(src), map, memo, engine));
                }
            }
        }

        private static bool IsSerializedField(FieldInfo f)
        {
            // A private field marked [SerializeField] is skipped here, so Instantiate leaves it at
            // the fresh instance's value, whereas the engine serializes such a field and copies it
            // into the clone.
            return f.IsPublic && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && IsSerializableType(f.FieldType, true);
        }

        private static bool IsSystemType(Type t)
        {
            return t.Assembly == typeof(object).Assembly || (t.Namespace != null && t.Namespace.StartsWith("System"));
        }

        private static bool IsSerializableType(Type t, bool allowContainer)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsPointer) return false;
            if (t.Assembly == s_engineAssembly) return true;
            if (t.IsArray) return allowContainer && t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType(), false);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                return allowContainer && IsSerializableType(t.GetGenericArguments()[0], false);
            if (t.IsAbstract || IsSystemType(t)) return false;
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        private static readonly MethodInfo s_memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        private static object CopyValue(object value, Dictionary<Object, Object> map, Dictionary<object, object> memo, bool engine)
        {
            if (value == null) return null;
            Object uo = value as Object;
            if ((object)uo != null)
            {
                Object mapped;
                return map.TryGetValue(uo, out mapped) ? mapped : uo;
            }
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || value is string || value is Type || value is Delegate || value is MemberInfo) return value;
            if (t.IsValueType) return value;
            object done;
            if (memo.TryGetValue(value, out done)) return done;

            if (t.IsArray)
            {
                Array a = (Array)value;
                if (a.Rank != 1) { object shallow = a.Clone(); memo[value] = shallow; return shallow; }
                Array n = Array.CreateInstance(t.GetElementType(), a.Length);
                memo[value] = n;
                for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map, memo, engine), i);
                return n;
            }
            bool hasDefaultCtor = t.GetConstructor(Type.EmptyTypes) != null;
            IList list = value as IList;
            if (list != null && hasDefaultCtor)
            {
                IList n = (IList)Activator.CreateInstance(t);
                memo[value] = n;
                foreach (object e in list) n.Add(CopyValue(e, map, memo, engine));
                return n;
            }
            IDictionary dict = value as IDictionary;
            if (dict != null && hasDefaultCtor)
            {
                IDictionary n = (IDictionary)Activator.CreateInstance(t);
                memo[value] = n;
                foreach (DictionaryEntry e in dict)
                    n[CopyValue(e.Key, map, memo, engine)] = CopyValue(e.Value, map, memo, engine);
                return n;
            }
            bool engineOwned = engine && t.Assembly == s_engineAssembly;
            bool serializable = !engine && !IsSystemType(t) && t.IsDefined(typeof(SerializableAttribute), false);
            if (engineOwned || serializable)
            {
                object n = s_memberwiseClone.Invoke(value, null);
                memo[value] = n;
                for (Type k = t; k != null && k != typeof(object); k = k.BaseType)
                {
                    foreach (FieldInfo f in k.GetFields(InstanceFields))
                    {
                        if (f.IsLiteral) continue;
                        if (serializable && !IsSerializedField(f)) continue;
                        f.SetValue(n, CopyValue(f.GetValue(value), map, memo, engine));
                    }
                }
                return n;
            }
            return value;
        }

        // =====================================================================
        // Messages by name
        // =====================================================================

        private static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> s_methods = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();

        /// Instance methods of a script with the name, most derived first, any access level.
        private static MethodInfo[] FindMethods(Type type, string name)
        {
            Dictionary<string, MethodInfo[]> byName;
            if (!s_methods.TryGetValue(type, out byName))
            {
                byName = new Dictionary<string, MethodInfo[]>();
                s_methods[type] = byName;
            }
            MethodInfo[] result;
            if (byName.TryGetValue(name, out result)) return result;
            List<MethodInfo> list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t.Assembly != s_engineAssembly; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && !m.IsAbstract && !m.ContainsGenericParameters && m.GetParameters().Length <= 1)
                        list.Add(m);
            }
            result = list.ToArray();
            byName[name] = result;
            return result;
        }

        /// The method to call for a message with or without an argument; a one-parameter method
        /// takes an argument of its type, a parameterless one takes any call.
        private static MethodInfo SelectMethod(MethodInfo[] methods, object arg, bool hasArg)
        {
            if (hasArg)
            {
                foreach (MethodInfo m in methods)
                {
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length != 1) continue;
                    Type p = ps[0].ParameterType;
                    if (arg == null ? (!p.IsValueType || Nullable.GetUnderlyingType(p) != null) : p.IsInstanceOfType(arg)) return m;
                }
            }
            foreach (MethodInfo m in methods)
                if (m.GetParameters().Length == 0) return m;
            return null;
        }

        private static readonly Dictionary<Type, Dictionary<string, MethodInfo>> s_lifeMethods = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        private static void SendLifeMessage(Component c, string message)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if ((object)mb == null) return;
            Type t = mb.GetType();
            Dictionary<string, MethodInfo> byName;
            if (!s_lifeMethods.TryGetValue(t, out byName))
            {
                byName = new Dictionary<string, MethodInfo>();
                s_lifeMethods[t] = byName;
            }
            MethodInfo m;
            if (!byName.TryGetValue(message, out m))
            {
                m = SelectMethod(FindMethods(t, message), null, false);
                byName[message] = m;
            }
            // A Start written as a coroutine, returning IEnumerator, only has its enumerator
            // created and then dropped here, so its body never runs, whereas the engine runs it as
            // a coroutine.
            if (m != null) Call(mb, m, message, null);
        }

        private static void Call(MonoBehaviour target, MethodInfo m, string message, object[] args)
        {
            try
            {
                m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                Exceptions.Add(e);
                WriteLine("EXCEPTION: " + e.GetType().Name + ": " + e.Message + " at " + target.GetType().Name + "." + message);
            }
        }

        /// Calls the named method on every script of an active object that has it. Returns whether any had it.
        internal static bool Deliver(GameObject go, string method, object arg, bool hasArg)
        {
            if ((object)go == null || go.m_destroyed || go.m_isAsset || !go.activeInHierarchy) return false;
            bool found = false;
            foreach (Component c in go.m_components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if ((object)mb == null || mb.m_destroyed) continue;
                MethodInfo[] methods = FindMethods(mb.GetType(), method);
                if (methods.Length == 0) continue;
                found = true;
                MethodInfo m = SelectMethod(methods, arg, hasArg);
                if (m == null)
                {
                    Debug.LogError("Failed to call function " + method + " of class " + mb.GetType().Name
                        + ": calling function " + method + " with no parameters but the function requires 1.");
                    continue;
                }
                Call(mb, m, method, m.GetParameters().Length == 1 ? new object[] { arg } : null);
            }
            return found;
        }

        /// For media: trigger, controller-hit and collider-mouse messages. OnMouse* messages go only
        /// to objects with a Collider (scripts may have their own methods of those names).
        internal static void SendToGameObject(GameObject go, string method, object arg, bool hasArg)
        {
            if ((object)go == null) return;
            if (method.StartsWith("OnMouse") && (object)go.GetComponent(typeof(Collider)) == null) return;
            Deliver(go, method, arg, hasArg);
        }

        // =====================================================================
        // Invoke
        // =====================================================================

        private sealed class InvokeEntry
        {
            public MonoBehaviour target;
            public string name;
            public MethodInfo method;
            public double due;
            public long seq;
            public bool cancelled;
        }

        private static readonly List<InvokeEntry> s_invokes = new List<InvokeEntry>();
        private static readonly List<InvokeEntry> s_runningInvokes = new List<InvokeEntry>();
        private static long s_invokeSeq;

        internal static void AddInvoke(MonoBehaviour target, string name, float delay)
        {
            MethodInfo m = name == null ? null : SelectMethod(FindMethods(target.GetType(), name), null, false);
            if (m == null)
            {
                Debug.LogError("Trying to Invoke method: " + target.GetType().Name + "." + name + " couldn't be called.");
                return;
            }
            InvokeEntry e = new InvokeEntry();
            e.target = target;
            e.name = name;
            e.method = m;
            e.due = s_time + delay;
            e.seq = s_invokeSeq++;
            s_invokes.Add(e);
        }

        internal static void CancelInvokes(MonoBehaviour target, string name)
        {
            foreach (List<InvokeEntry> l in new[] { s_invokes, s_runningInvokes })
                foreach (InvokeEntry e in l)
                    if ((object)e.target == (object)target && (name == null || e.name == name)) e.cancelled = true;
            s_invokes.RemoveAll(e => e.cancelled);
        }

        internal static bool IsInvoking(MonoBehaviour target, string name)
        {
            return s_invokes.Exists(e => (object)e.target == (object)target && e.name == name && !e.cancelled);
        }

        private static void RunInvokes()
        {
            const double eps = 1e-5;
            s_runningInvokes.Clear();
            foreach (InvokeEntry e in s_invokes)
                if (!e.cancelled && e.due <= s_time + eps) s_runningInvokes.Add(e);
            if (s_runningInvokes.Count == 0) return;
            s_invokes.RemoveAll(e => e.cancelled || e.due <= s_time + eps);
            s_runningInvokes.Sort((a, b) => a.due != b.due ? a.due.CompareTo(b.due) : a.seq.CompareTo(b.seq));
            foreach (InvokeEntry e in s_runningInvokes.ToArray())
            {
                if (e.cancelled || e.target.m_destroyed) continue;
                Call(e.target, e.method, e.name, null);
            }
            s_runningInvokes.Clear();
        }

        // =====================================================================
        // Output
        // =====================================================================

        internal static void WriteLine(string line)
        {
            if (Output != null) Output.WriteLine(line);
        }

        internal static string Describe(object message)
        {
            if (message == null) return "Null";
            return message.ToString();
        }
    }
}
