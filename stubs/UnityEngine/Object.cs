// Stand-in for the Unity engine: the object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour). The lifecycle and scene bookkeeping behind it is in Lifecycle.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int s_NextId;

        internal int m_InstanceID;
        internal bool m_Destroyed;
        internal bool m_Dying;
        internal bool m_IsAsset;
        string m_Name;

        public Object()
        {
            m_InstanceID = ++s_NextId;
            m_IsAsset = Engine.CreatingAssets;
        }

        public string name { get => GetName(); set => SetName(value); }
        internal virtual string GetName() => m_Name ?? "";
        internal virtual void SetName(string value) => m_Name = value;

        // A copy of this object with a fresh instance id (for Instantiate of plain assets).
        internal virtual Object CloneShallow()
        {
            Object copy = (Object)MemberwiseClone();
            copy.m_InstanceID = ++s_NextId;
            copy.m_Destroyed = false;
            return copy;
        }

        internal static bool IsNull(Object o) => ReferenceEquals(o, null) || o.m_Destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a);
            bool bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other) || (other is Object o ? this == o : other == null && m_Destroyed);
        }

        public override int GetHashCode() => m_InstanceID;
        public override string ToString() => name + " (" + GetType().FullName + ")";
        public static void Destroy(Object obj, float t = 0f) => Lifecycle.Destroy(obj, t);
        public static void DestroyObject(Object obj, float t = 0f) => Lifecycle.Destroy(obj, t);
        public static Object Instantiate(Object original) => Cloner.Instantiate(original, null, null);

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Cloner.Instantiate(original, position, rotation);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (!IsNull(go))
            {
                go.transform.root.gameObject.m_DontDestroy = true;
            }
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Lifecycle.Objects)
            {
                if (go.m_Destroyed || !go.activeInHierarchy) continue;
                Component c = go.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        internal bool m_DontDestroy;

        public int layer;
        /// <summary>
        /// A plain field here, so any tag string is stored, whereas in Unity assigning a tag that
        /// is not defined in the tag manager throws.
        /// </summary>
        public string tag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Transform.m_IsAsset = m_IsAsset;
            m_Components.Add(m_Transform);
            Lifecycle.Register(this);
        }

        public Transform transform => m_Transform;
        public GameObject gameObject => this;
        public bool activeSelf => m_ActiveSelf;

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = m_Transform; t != null; t = t.m_Parent)
                {
                    if (!t.m_GameObject.m_ActiveSelf) return false;
                }
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            m_ActiveSelf = value;
            Lifecycle.Refresh(this, true);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
            {
                if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

        public Component GetComponent(string type)
        {
            foreach (Component c in m_Components)
            {
                if (!c.m_Destroyed && (c.GetType().Name == type || c.GetType().FullName == type)) return c;
            }
            return null;
        }

        public T[] GetComponents<T>() where T : Component
        {
            List<T> list = new List<T>();
            foreach (Component c in m_Components)
            {
                if (!c.m_Destroyed && c is T t)
                {
                    list.Add(t);
                }
            }
            return list.ToArray();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            T[] all = GetComponentsInChildren<T>(false);
            return all.Length > 0 ? all[0] : null;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component
        {
            List<T> list = new List<T>();
            CollectInChildren(m_Transform, includeInactive, list);
            return list.ToArray();
        }

        static void CollectInChildren<T>(Transform t, bool includeInactive, List<T> list) where T : Component
        {
            if (!includeInactive && !t.m_GameObject.activeInHierarchy) return;
            list.AddRange(t.m_GameObject.GetComponents<T>());
            foreach (Transform child in t.m_Children)
            {
                CollectInChildren(child, includeInactive, list);
            }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform) || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
            {
                throw new ArgumentException("AddComponent: cannot add " + type.Name);
            }
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type needed in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                {
                    if (needed != null && GetComponent(needed) == null && needed != type)
                    {
                        AddComponent(needed);
                    }
                }
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (Lifecycle.IsLive(this))
            {
                c.RefreshState(activeInHierarchy);
            }
            return c;
        }

        internal void Attach(Component c)
        {
            c.m_GameObject = this;
            c.m_IsAsset = m_IsAsset;
            m_Components.Add(c);
            Lifecycle.Register(c);
        }

        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy || m_Destroyed) return;
            if (!Messages.SendToObject(this, methodName, value))
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        public void BroadcastMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy || m_Destroyed) return;
            Messages.SendToObject(this, methodName, value);
            foreach (Transform child in m_Transform.m_Children.ToArray())
            {
                child.m_GameObject.BroadcastMessage(methodName, value);
            }
        }

        public static GameObject Find(string name)
        {
            string path = name.TrimStart('/');
            string[] parts = path.Split('/');
            foreach (GameObject go in Lifecycle.Objects)
            {
                if (go.m_Destroyed || go.m_IsAsset || go.GetName() != parts[0] || !go.activeInHierarchy) continue;
                if (name.StartsWith("/") && go.m_Transform.m_Parent != null) continue;
                if (parts.Length == 1) return go;
                Transform found = go.m_Transform.Find(path.Substring(parts[0].Length + 1));
                if (found != null && found.m_GameObject.activeInHierarchy) return found.m_GameObject;
            }
            return null;
        }

        public Animation animation => GetComponent<Animation>();
        public Camera camera => GetComponent<Camera>();
        public Collider collider => GetComponent<Collider>();
        public Renderer renderer => GetComponent<Renderer>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Light light => GetComponent<Light>();
        public AudioSource audio => GetComponent<AudioSource>();
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject?.m_Transform;
        internal override string GetName() => m_GameObject != null ? m_GameObject.name : base.GetName();

        internal override void SetName(string value)
        {
            if (m_GameObject != null)
            {
                m_GameObject.name = value;
            }
            else
            {
                base.SetName(value);
            }
        }

        // Lifecycle hooks: called when the owner's activeInHierarchy (or this one's enabled) may
        // have changed, and when the component is destroyed.
        internal virtual void RefreshState(bool objectActive)
        {
        }

        internal virtual void OnDestroyed()
        {
        }

        public Component GetComponent(Type type) => m_GameObject.GetComponent(type);
        public T GetComponent<T>() where T : Component => m_GameObject.GetComponent<T>();
        public Component GetComponent(string type) => m_GameObject.GetComponent(type);
        public T[] GetComponents<T>() where T : Component => m_GameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() where T : Component => m_GameObject.GetComponentInChildren<T>();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component
        {
            return m_GameObject.GetComponentsInChildren<T>(includeInactive);
        }

        public void SendMessage(string methodName, object value = null) => m_GameObject.SendMessage(methodName, value);
        public void BroadcastMessage(string methodName, object value = null) => m_GameObject.BroadcastMessage(methodName, value);

        public Animation animation => m_GameObject.animation;
        public Camera camera => m_GameObject.camera;
        public Collider collider => m_GameObject.collider;
        public Renderer renderer => m_GameObject.renderer;
        public Rigidbody rigidbody => m_GameObject.rigidbody;
        public Light light => m_GameObject.light;
        public AudioSource audio => m_GameObject.audio;
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;

        internal bool m_Awoken;
        internal bool m_EnabledState;

        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (m_GameObject != null && Lifecycle.IsLive(m_GameObject))
                {
                    RefreshState(m_GameObject.activeInHierarchy);
                }
            }
        }

        internal bool IsActiveAndEnabled => m_EnabledState && !m_Destroyed;

        internal override void RefreshState(bool objectActive)
        {
            if (m_Destroyed || m_Dying) return;
            if (objectActive && !m_Awoken)
            {
                m_Awoken = true;
                EngineAwake();
                if (m_Destroyed || m_GameObject == null) return;
                objectActive = m_GameObject.activeInHierarchy;
            }
            if (!objectActive)
            {
                EngineDeactivated();
            }
            bool want = objectActive && m_Enabled && m_Awoken;
            if (want && !m_EnabledState)
            {
                m_EnabledState = true;
                EngineEnable();
            }
            else if (!want && m_EnabledState)
            {
                m_EnabledState = false;
                EngineDisable();
            }
        }

        internal override void OnDestroyed()
        {
            if (m_EnabledState)
            {
                m_EnabledState = false;
                EngineDisable();
            }
            EngineDeactivated();
            if (m_Awoken)
            {
                m_Awoken = false;
                EngineDestroy();
            }
        }

        internal virtual void EngineAwake() { }
        internal virtual void EngineEnable() { }
        internal virtual void EngineDisable() { }
        internal virtual void EngineDeactivated() { }
        internal virtual void EngineDestroy() { }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_Started;

        internal override void EngineAwake() => Messages.Send(this, "Awake");

        internal override void EngineEnable()
        {
            Messages.Send(this, "OnEnable");
            if (!m_Started)
            {
                Lifecycle.QueueStart(this);
            }
        }

        internal override void EngineDisable() => Messages.Send(this, "OnDisable");
        internal override void EngineDeactivated() => Coroutines.StopAll(this);
        internal override void EngineDestroy() => Messages.Send(this, "OnDestroy");

        internal override void OnDestroyed()
        {
            base.OnDestroyed();
            Invokes.Cancel(this, null);
        }

        public Coroutine StartCoroutine(IEnumerator routine) => Coroutines.Start(this, routine, null);

        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            Messages.TryCall(this, methodName, value, out object result);
            IEnumerator routine = result as IEnumerator;
            if (routine == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return Coroutines.Start(this, routine, methodName);
        }

        public void StopCoroutine(string methodName) => Coroutines.Stop(this, methodName);
        public void StopAllCoroutines() => Coroutines.StopAll(this);
        public void Invoke(string methodName, float time) => Invokes.Add(this, methodName, time, -1f);

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Invokes.Add(this, methodName, time, repeatRate);
        }
    }
}
