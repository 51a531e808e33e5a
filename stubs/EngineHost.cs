// Engine stand-in: Unity's player loop, with the small host surface (non-Unity names) that the
// example and the tests call: run one frame, set the pointer, the screen size, the build list of
// scenes, register resources. Also Unity's Time, Input, Screen, Application, Debug and Resources.
// Not Unity: no renderer and no physics engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        const float FrameTime = 1f / 60f;

        internal static List<GameObject> s_Objects = new List<GameObject>();
        static List<Object> s_PendingDestroy = new List<Object>();
        static Dictionary<string, Object> s_Resources = new Dictionary<string, Object>();
        static Dictionary<(Collider2D, Collider2D), bool> s_Contacts = new Dictionary<(Collider2D, Collider2D), bool>();
        static Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();
        static List<Routine> s_Routines = new List<Routine>();
        static Collider2D s_MouseDownCollider;
        static int s_iFrame;

        internal static Vector3 s_vPointer;
        static bool s_bHeld;
        static bool s_bHeldLastFrame;
        internal static bool s_bDown;
        internal static bool s_bUp;

        class Routine
        {
            public MonoBehaviour oOwner;
            public IEnumerator oSteps;
            public float fResumeAt;
            public int iFrame;
        }

        // ---- host surface ----

        /// <summary>Runs frames: time, Awake/Start, contacts, mouse messages, Update and
        /// coroutines, OnGUI, then the end of the frame (destroys, scene load).</summary>
        public static void Step(int iFrames = 1)
        {
            for (int i = 0; i < iFrames; i++)
                RunFrame();
        }

        /// <summary>The pointer in screen pixels, origin bottom-left, and whether button 0 is held.</summary>
        public static void SetPointer(float x, float y, bool bHeld)
        {
            s_vPointer = new Vector3(x, y, 0f);
            s_bHeld = bHeld;
        }

        public static void SetScreenSize(int iWidth, int iHeight)
        {
            Screen.width = iWidth;
            Screen.height = iHeight;
        }

        /// <summary>Scene names by build index.</summary>
        public static void SetBuildList(params string[] sceneNames) { SceneManager.s_BuildList = sceneNames; }

        /// <summary>An asset for Resources.Load; a GameObject becomes a prefab.</summary>
        public static void RegisterResource(string sName, Object asset)
        {
            if (asset is GameObject oPrefab)
                MakePrefab(oPrefab);
            s_Resources[sName] = asset;
        }

        /// <summary>Takes an object and its children out of the scene: no Awake, Start or Update, not
        /// found by FindObjectsOfType or GameObject.Find, kept across scene loads.</summary>
        public static GameObject MakePrefab(GameObject oPrefab)
        {
            oPrefab.m_bIsPrefab = true;
            foreach (Transform child in oPrefab.transform.m_Children)
                MakePrefab(child.gameObject);
            return oPrefab;
        }

        /// <summary>Forgets every object, resource, scene and setting; Time.time goes on.</summary>
        public static void Reset()
        {
            foreach (GameObject go in s_Objects)
                go.m_bDestroyed = true;
            s_Objects.Clear();
            s_PendingDestroy.Clear();
            s_Resources.Clear();
            s_Contacts.Clear();
            s_Routines.Clear();
            s_MouseDownCollider = null;
            s_bHeld = s_bHeldLastFrame = s_bDown = s_bUp = false;
            Physics2D.s_Ignored.Clear();
            SceneManager.Reset();
            Time.timeScale = 1f;
            Time.timeSinceLevelLoad = 0f;
            AudioListener.volume = 1f;
            SetScreenSize(1920, 1080);
        }

        // ---- player loop ----

        static void RunFrame()
        {
            s_iFrame++;
            // Every frame advances time by exactly 1/60 s times timeScale, unlike Unity, which
            // measures real elapsed time. fixedTime also moves by the frame's delta, not in fixed
            // steps.
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.fixedTime += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;
            s_bDown = s_bHeld && !s_bHeldLastFrame;
            s_bUp = !s_bHeld && s_bHeldLastFrame;
            s_bHeldLastFrame = s_bHeld;

            AwakeAndStart();
            Contacts();
            MouseMessages();
            CallStarted("Update");
            StepRoutines(false);
            CallStarted("OnGUI");

            StepRoutines(true);
            DestroyPending();
            SceneManager.LoadPending();
        }

        static void AwakeAndStart()
        {
            bool bRan = true;
            while (bRan)
            {
                bRan = false;
                foreach (MonoBehaviour mb in Behaviours())
                    if (!mb.m_bAwoken && IsLive(mb))
                    {
                        Awake(mb);
                        bRan = true;
                    }
                foreach (MonoBehaviour mb in Behaviours())
                    if (mb.m_bAwoken && !mb.m_bStarted && mb.enabled && IsLive(mb))
                    {
                        mb.m_bStarted = true;
                        Call(mb, "Start", null);
                        bRan = true;
                    }
            }
        }

        static void CallStarted(string sMethod)
        {
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.m_bStarted && mb.enabled && IsLive(mb))
                    Call(mb, sMethod, null);
        }

        static void Awake(MonoBehaviour mb)
        {
            mb.m_bAwoken = true;
            Call(mb, "Awake", null);
        }

        static bool IsLive(Component c)
        {
            return !c.gameObject.m_bDestroyed && c.gameObject.activeInHierarchy && c.gameObject.m_Components.Contains(c);
        }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            foreach (GameObject go in s_Objects.ToArray())
                if (!go.m_bIsPrefab && !go.m_bDestroyed && go.activeInHierarchy)
                    yield return go;
        }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> found = new List<MonoBehaviour>();
            foreach (GameObject go in SceneObjects())
                foreach (Component c in go.m_Components)
                    if (c is MonoBehaviour mb)
                        found.Add(mb);
            return found;
        }

        internal static List<Collider2D> SceneColliders()
        {
            List<Collider2D> found = new List<Collider2D>();
            foreach (GameObject go in SceneObjects())
                foreach (Component c in go.m_Components)
                    if (c is Collider2D col && col.enabled && col.HasArea())
                        found.Add(col);
            return found;
        }

        // Contacts: pairs with a Rigidbody2D on either side, layers not ignored, bounds overlapping.
        static void Contacts()
        {
            List<Collider2D> colliders = SceneColliders();
            Dictionary<(Collider2D, Collider2D), bool> current = new Dictionary<(Collider2D, Collider2D), bool>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || Physics2D.IsIgnored(a.gameObject.layer, b.gameObject.layer))
                        continue;
                    if (a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null)
                        continue;
                    if (a.Overlaps(b))
                        current[(a, b)] = a.isTrigger || b.isTrigger;
                }
            Dictionary<(Collider2D, Collider2D), bool> previous = s_Contacts;
            s_Contacts = current;
            foreach (KeyValuePair<(Collider2D, Collider2D), bool> pair in current)
                SendContact(pair.Key.Item1, pair.Key.Item2, pair.Value, previous.ContainsKey(pair.Key) ? "Stay" : "Enter");
            foreach (KeyValuePair<(Collider2D, Collider2D), bool> pair in previous)
                if (!current.ContainsKey(pair.Key))
                    SendContact(pair.Key.Item1, pair.Key.Item2, pair.Value, "Exit");
        }

        static void SendContact(Collider2D a, Collider2D b, bool bTrigger, string sPhase)
        {
            if (bTrigger)
            {
                SendToObject(a.gameObject, "OnTrigger" + sPhase + "2D", b);
                SendToObject(b.gameObject, "OnTrigger" + sPhase + "2D", a);
            }
            else
            {
                SendToObject(a.gameObject, "OnCollision" + sPhase + "2D", new Collision2D(b));
                SendToObject(b.gameObject, "OnCollision" + sPhase + "2D", new Collision2D(a));
            }
        }

        // OnMouseDown goes to the front collider under the pointer; OnMouseUpAsButton when the
        // button comes up over the same one.
        static void MouseMessages()
        {
            if (!s_bDown && !s_bUp)
                return;
            Camera oCamera = Camera.main;
            // With no Camera.main, no mouse messages go out at all.
            Collider2D hit = oCamera == null ? null : Physics2D.FrontColliderAt(oCamera.ScreenToWorldPoint(s_vPointer));
            if (s_bDown)
            {
                s_MouseDownCollider = hit;
                if (hit != null)
                    SendToObject(hit.gameObject, "OnMouseDown", null);
            }
            if (s_bUp)
            {
                if (hit != null && hit == s_MouseDownCollider)
                    SendToObject(hit.gameObject, "OnMouseUpAsButton", null);
                s_MouseDownCollider = null;
            }
        }

        internal static bool GuiButton(Rect rect)
        {
            // This reports a click on the frame the button goes down, unlike Unity's GUI.Button,
            // which returns true on release.
            return s_bDown && rect.Contains(new Vector2(s_vPointer.x, Screen.height - s_vPointer.y));
        }

        // ---- messages ----

        internal static void SendToObject(GameObject go, string sMethod, object value)
        {
            if (go.m_bDestroyed || !go.activeInHierarchy)
                return;
            foreach (Component c in go.m_Components.ToArray())
                if (c is MonoBehaviour mb)
                    Call(mb, sMethod, value);
        }

        static void Call(MonoBehaviour mb, string sMethod, object value)
        {
            MethodInfo method = FindMethod(mb.GetType(), sMethod);
            if (method == null)
                return;
            try
            {
                method.Invoke(mb, method.GetParameters().Length == 0 ? null : new object[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        static MethodInfo FindMethod(Type type, string sMethod)
        {
            if (s_Methods.TryGetValue((type, sMethod), out MethodInfo found))
                return found;
            for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == sMethod && m.GetParameters().Length <= 1)
                        found = m;
            s_Methods[(type, sMethod)] = found;
            return found;
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour oOwner, IEnumerator oSteps)
        {
            Routine r = new Routine { oOwner = oOwner, oSteps = oSteps };
            s_Routines.Add(r);
            Advance(r);
            return new Coroutine();
        }

        static void Advance(Routine r)
        {
            if (!r.oSteps.MoveNext())
            {
                s_Routines.Remove(r);
                return;
            }
            r.iFrame = s_iFrame;
            if (r.oSteps.Current is WaitForSeconds wait)
                r.fResumeAt = Time.time + wait.m_fSeconds;
        }

        // WaitForSeconds in scaled time, WaitForEndOfFrame at the end of the frame, anything else
        // the next frame.
        static void StepRoutines(bool bEndOfFrame)
        {
            foreach (Routine r in s_Routines.ToArray())
            {
                if (!IsLive(r.oOwner))
                {
                    s_Routines.Remove(r);
                    continue;
                }
                object oWait = r.oSteps.Current;
                if (bEndOfFrame != (oWait is WaitForEndOfFrame))
                    continue;
                if (oWait is WaitForSeconds ? Time.time >= r.fResumeAt : (bEndOfFrame || r.iFrame < s_iFrame))
                    Advance(r);
            }
        }

        // ---- objects ----

        internal static void FillSerializedDefaults(Component c)
        {
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (f.GetValue(c) != null)
                    continue;
                if (f.FieldType == typeof(string))
                    f.SetValue(c, "");
                else if (f.FieldType.IsArray)
                    f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                    f.SetValue(c, Activator.CreateInstance(f.FieldType));
            }
        }

        // Clones the object with its children and components; references to the original's own
        // objects and components point at the clone's. Awake runs on the clone at once.
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject oSource = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject oRoot = CloneTree(oSource, map);
            oRoot.name = oSource.name + "(Clone)";
            if (position.HasValue)
                oRoot.transform.position = position.Value;
            if (rotation.HasValue)
                oRoot.transform.rotation = rotation.Value;
            foreach (Object o in map.Values)
                if (o is Component c && !(c is Transform))
                    Remap(c, map);
            foreach (Object o in map.Values)
                if (o is MonoBehaviour mb && mb.gameObject.activeInHierarchy)
                    Awake(mb);
            return map[original];
        }

        static GameObject CloneTree(GameObject oSource, Dictionary<Object, Object> map)
        {
            GameObject oCopy = new GameObject(oSource.name);
            oCopy.tag = oSource.tag;
            oCopy.layer = oSource.layer;
            oCopy.m_bActive = oSource.m_bActive;
            oCopy.transform.position = oSource.transform.position;
            oCopy.transform.rotation = oSource.transform.rotation;
            oCopy.transform.localScale = oSource.transform.localScale;
            map[oSource] = oCopy;
            map[oSource.transform] = oCopy.transform;
            foreach (Component c in oSource.m_Components)
            {
                if (c is Transform)
                    continue;
                Component oClone = c.CloneMembers();
                oClone.m_GameObject = oCopy;
                if (oClone is MonoBehaviour mb)
                    mb.m_bAwoken = mb.m_bStarted = false;
                oCopy.m_Components.Add(oClone);
                map[c] = oClone;
            }
            foreach (Transform child in oSource.transform.m_Children)
                CloneTree(child.gameObject, map).transform.parent = oCopy.transform;
            return oCopy;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.Name != "m_GameObject")
                        f.SetValue(c, RemapValue(f.GetValue(c), map));
        }

        static object RemapValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
                return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                    copy.SetValue(RemapValue(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType(), value);
                for (int i = 0; i < copy.Count; i++)
                    copy[i] = RemapValue(copy[i], map);
                return copy;
            }
            if (value is IDictionary)
                return Activator.CreateInstance(value.GetType(), value);
            return value;
        }

        internal static void MarkDestroyed(Object obj)
        {
            s_PendingDestroy.Add(obj);
        }

        static void DestroyPending()
        {
            foreach (Object obj in s_PendingDestroy.ToArray())
            {
                if (obj is GameObject go)
                    DestroyNow(go);
                else if (obj is Component c)
                    c.gameObject.m_Components.Remove(c);
            }
            s_PendingDestroy.Clear();
        }

        /// <summary>
        /// Destroyed objects get no OnDisable or OnDestroy message here, unlike Unity, which sends
        /// OnDestroy.
        /// </summary>
        internal static void DestroyNow(GameObject go)
        {
            if (go.m_bDestroyed)
                return;
            go.m_bDestroyed = true;
            s_Objects.Remove(go);
            foreach (Transform child in go.transform.m_Children.ToArray())
                DestroyNow(child.gameObject);
            if (go.transform.parent != null && !go.transform.parent.gameObject.m_bDestroyed)
                go.transform.parent = null;
        }

        internal static Object LoadResource(string sName)
        {
            return s_Resources.TryGetValue(sName, out Object asset) ? asset : null;
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float fixedTime { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
    }

    public static class Input
    {
        public static Vector3 mousePosition { get { return EngineHost.s_vPointer; } }

        /// <summary>
        /// Only button 0 exists; any other button never reports a press or a release.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && EngineHost.s_bDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && EngineHost.s_bUp; }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1920;
        public static int height { get; internal set; } = 1080;
    }

    public static class Application
    {
        static string s_sPersistentDataPath;

        /// <summary>The host may set it; by default a folder in the user's local data.</summary>
        public static string persistentDataPath
        {
            get
            {
                // Unity builds this path from the company and product names; here it is a fixed
                // folder under the user's local application data.
                if (s_sPersistentDataPath == null)
                    s_sPersistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "unity3d", "Iggy");
                Directory.CreateDirectory(s_sPersistentDataPath);
                return s_sPersistentDataPath;
            }
            set { s_sPersistentDataPath = value; }
        }

        public static void LoadLevel(int index) { SceneManager.LoadScene(index); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        /// <summary>
        /// Draws nothing, unlike Unity, which shows the ray in the scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Resources
    {
        /// <summary>
        /// Returns only what RegisterResource stored under exactly this name, or null; no Resources
        /// folder is read.
        /// </summary>
        public static Object Load(string path) { return EngineHost.LoadResource(path); }
    }
}
