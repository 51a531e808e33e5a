// Stand-in for Unity's object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform) and its coroutine yields: only what the game's scripts call. Not Unity.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        string m_sName = "";

        public virtual string name { get { return m_sName; } set { m_sName = value; } }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static Object Instantiate(Object original) { return EngineHost.Clone(original, null, null); }
        public static T Instantiate<T>(T original) where T : Object { return (T)EngineHost.Clone(original, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)EngineHost.Clone(original, position, rotation);
        }

        /// <summary>
        /// Destroy only marks the object through EngineHost. No == overload is declared here, so a
        /// destroyed object never compares equal to null, unlike Unity, whose Object compares equal
        /// to null once destroyed.
        /// </summary>
        public static void Destroy(Object obj) { EngineHost.MarkDestroyed(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject oTarget = target as GameObject ?? ((Component)target).gameObject;
            oTarget.m_bKeepOnLoad = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Object { return (T[])FindObjectsOfType(typeof(T)); }

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] found = FindObjectsOfType<T>();
            return found.Length > 0 ? found[0] : null;
        }

        // The array's element type is the asked type, so the scripts can cast it.
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in EngineHost.SceneObjects())
                foreach (Component c in go.m_Components)
                    if (type.IsInstanceOfType(c))
                        found.Add(c);
            Object[] result = (Object[])Array.CreateInstance(type, found.Count);
            found.CopyTo(result);
            return result;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> m_Components = new List<Component>();
        internal bool m_bActive = true;
        internal bool m_bKeepOnLoad;
        internal bool m_bIsPrefab;
        internal bool m_bDestroyed;

        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            EngineHost.s_Objects.Add(this);
        }

        public Transform transform { get { return (Transform)m_Components[0]; } }
        public bool activeSelf { get { return m_bActive; } }
        public bool activeInHierarchy
        {
            get { return m_bActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Only the flag changes. No OnEnable or OnDisable message is sent to the components,
        /// unlike Unity's SetActive.
        /// </summary>
        public void SetActive(bool value) { m_bActive = value; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            Component c = (Component)Activator.CreateInstance(componentType);
            c.m_GameObject = this;
            EngineHost.FillSerializedDefaults(c);
            m_Components.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components)
                if (c is T found)
                    return found;
            return default(T);
        }

        // Itself first, then its active children, depth first.
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            if (found != null)
                return found;
            foreach (Transform child in transform.m_Children)
            {
                if (!child.gameObject.m_bActive)
                    continue;
                found = child.gameObject.GetComponentInChildren<T>();
                if (found != null)
                    return found;
            }
            return default(T);
        }

        /// <summary>
        /// The name is compared whole, so a path such as one with a slash finds nothing unless an
        /// object bears that exact name, unlike Unity, which walks such a path through the
        /// hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in EngineHost.SceneObjects())
                if (go.name == name)
                    return go;
            return null;
        }

        public void SendMessage(string methodName, object value = null) { EngineHost.SendToObject(this, methodName, value); }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.transform; } }
        public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }
        public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }

        public void SendMessage(string methodName, object value = null) { EngineHost.SendToObject(m_GameObject, methodName, value); }

        public void SendMessageUpwards(string methodName, object value = null)
        {
            for (Transform t = transform; t != null; t = t.parent)
                EngineHost.SendToObject(t.gameObject, methodName, value);
        }

        public void BroadcastMessage(string methodName, object value = null) { Broadcast(m_GameObject, methodName, value); }

        static void Broadcast(GameObject go, string methodName, object value)
        {
            if (!go.activeInHierarchy)
                return;
            EngineHost.SendToObject(go, methodName, value);
            foreach (Transform child in go.transform.m_Children.ToArray())
                Broadcast(child.gameObject, methodName, value);
        }

        internal Component CloneMembers() { return (Component)MemberwiseClone(); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field, so setting it sends no OnEnable or OnDisable, unlike Unity's
        /// enabled property.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_bAwoken;
        internal bool m_bStarted;

        public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartCoroutine(this, routine); }
    }

    public class Transform : Component
    {
        internal Transform m_Parent;
        internal List<Transform> m_Children = new List<Transform>();

        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        // Positions are world positions and are not propagated, so local and world rotation agree.
        public Quaternion localRotation { get { return rotation; } set { rotation = value; } }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 right { get { return rotation * Vector3.right; } }

        public Transform parent
        {
            get { return m_Parent; }
            set
            {
                if (m_Parent != null)
                    m_Parent.m_Children.Remove(this);
                m_Parent = value;
                if (value != null)
                    value.m_Children.Add(this);
            }
        }
    }

    public class HideInInspector : Attribute { }

    public class YieldInstruction { }

    public class Coroutine : YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float m_fSeconds;

        public WaitForSeconds(float seconds) { m_fSeconds = seconds; }
    }

    public class WaitForEndOfFrame : YieldInstruction { }
}
