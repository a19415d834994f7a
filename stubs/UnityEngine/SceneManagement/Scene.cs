// Stand-in for Unity's UnityEngine.SceneManagement.Scene: a loaded scene's name and root objects.
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal static readonly Scene DontDestroyOnLoad = new Scene { m_handle = -1, m_name = "DontDestroyOnLoad" };

        internal int m_handle;
        internal string m_name;

        public string name
        {
            get { return m_name; }
        }

        public bool isLoaded
        {
            get { return m_handle != 0 && SceneManager.IsLoaded(this); }
        }

        public GameObject[] GetRootGameObjects()
        {
            var temp_handle = m_handle;
            return Engine.AllGameObjects().Where(g => g.transform.parent == null && g.scene.m_handle == temp_handle).ToArray();
        }

        public static bool operator ==(Scene a, Scene b)
        {
            return a.m_handle == b.m_handle;
        }

        public static bool operator !=(Scene a, Scene b)
        {
            return a.m_handle != b.m_handle;
        }

        public override bool Equals(object other)
        {
            return other is Scene && (Scene)other == this;
        }

        public override int GetHashCode()
        {
            return m_handle;
        }
    }
}
