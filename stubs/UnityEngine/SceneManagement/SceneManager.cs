// Stand-in for Unity's UnityEngine.SceneManagement.SceneManager: a load calls, at the start of the
// next frame, the scene builder the host registered under that name.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly List<Scene> s_loaded = new List<Scene>();
        static Scene s_active;
        static int s_nextHandle = 1;

        public static Scene GetActiveScene()
        {
            return s_active;
        }

        public static void LoadScene(string sceneName)
        {
            LoadScene(sceneName, LoadSceneMode.Single);
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            LoadSceneAsync(sceneName, mode);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var temp_operation = new AsyncOperation { m_additive = mode == LoadSceneMode.Additive };
            Engine.QueueSceneLoad(sceneName, temp_operation);
            return temp_operation;
        }

        internal static Scene AddLoadedScene(string a_name)
        {
            s_loaded.RemoveAll(s => !s.GetRootGameObjects().Any());
            var temp_scene = new Scene { m_handle = s_nextHandle++, m_name = a_name };
            s_loaded.Add(temp_scene);
            return temp_scene;
        }

        internal static void SetActive(Scene a_scene)
        {
            s_active = a_scene;
        }

        internal static bool IsLoaded(Scene a_scene)
        {
            return s_loaded.Contains(a_scene);
        }

        internal static void ResetScenes()
        {
            s_loaded.Clear();
            s_active = default(Scene);
        }
    }
}
