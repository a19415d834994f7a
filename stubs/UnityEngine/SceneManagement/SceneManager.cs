// Stand-in for Unity's UnityEngine.SceneManagement.SceneManager: a load calls, at the start of the
// next frame, the scene builder the host registered under that name.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Where new game objects go.</summary>
        internal static Scene s_active;
        static int s_nextHandle = 1;

        public static Scene GetActiveScene()
        {
            return s_active;
        }

        public static void LoadScene(string sceneName)
        {
            LoadSceneAsync(sceneName, LoadSceneMode.Single);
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

        /// <summary>Makes a new scene of that name the active one.</summary>
        internal static void ActivateNew(string a_name)
        {
            s_active = new Scene { m_handle = s_nextHandle++, m_name = a_name };
        }
    }
}
