// Stand-in for Unity's UnityEngine.SceneManagement.Scene: a loaded scene, by its name.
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
