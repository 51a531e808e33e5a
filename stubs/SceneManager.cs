// Stand-in for Unity's UnityEngine.SceneManagement: the build list that the host sets, loading at
// the end of the frame, and sceneLoaded, where the host builds the scene's objects. Not Unity.
using System;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        internal static string[] s_BuildList = new string[0];
        static Scene s_Active = new Scene { name = "", buildIndex = -1 };
        static int s_iPending = -1;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return s_Active; }

        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= s_BuildList.Length)
            {
                Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded: it is not in the build list");
                return;
            }
            s_iPending = sceneBuildIndex;
        }

        public static void LoadScene(string sceneName)
        {
            int iIndex = Array.IndexOf(s_BuildList, sceneName);
            if (iIndex < 0)
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded: it is not in the build list");
                return;
            }
            s_iPending = iIndex;
        }

        // End of frame: every object not kept by DontDestroyOnLoad goes, then the host builds the
        // new scene in sceneLoaded.
        internal static void LoadPending()
        {
            if (s_iPending < 0)
                return;
            foreach (GameObject go in EngineHost.s_Objects.ToArray())
            {
                Transform root = go.transform;
                while (root.parent != null)
                    root = root.parent;
                if (!go.m_bIsPrefab && !root.gameObject.m_bKeepOnLoad)
                    EngineHost.DestroyNow(go);
            }
            s_Active = new Scene { name = s_BuildList[s_iPending], buildIndex = s_iPending };
            s_iPending = -1;
            Time.timeSinceLevelLoad = 0f;
            if (sceneLoaded != null)
                sceneLoaded(s_Active, LoadSceneMode.Single);
        }

        internal static void Reset()
        {
            s_BuildList = new string[0];
            s_Active = new Scene { name = "", buildIndex = -1 };
            s_iPending = -1;
            sceneLoaded = null;
        }
    }
}
