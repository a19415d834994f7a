// Stand-in for Unity's UnityEngine.Camera: an orthographic view of the world filling the screen, with real conversions between world, viewport and screen points (nothing is drawn).
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>The first enabled camera tagged "MainCamera".</summary>
        public static Camera main
        {
            get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera")); }
        }

        /// <summary>Half the view's height in world units.</summary>
        public float orthographicSize { get; set; } = 5f;

        public Color backgroundColor { get; set; }

        float halfWidth
        {
            get { return orthographicSize * Screen.width / Screen.height; }
        }

        /// <summary>(0,0) is the view's bottom left, (1,1) its top right; z is the distance in front.</summary>
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            var temp_local = new Vector3((position.x * 2f - 1f) * halfWidth, (position.y * 2f - 1f) * orthographicSize, position.z);
            return transform.position + transform.rotation * temp_local;
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var temp_local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3((temp_local.x / halfWidth + 1f) * 0.5f * Screen.width, (temp_local.y / orthographicSize + 1f) * 0.5f * Screen.height, temp_local.z);
        }
    }
}
