// Stand-in for Unity's UnityEngine.PhysicsMaterial2D: friction and bounciness of 2D colliders.
namespace UnityEngine
{
    public class PhysicsMaterial2D : Object
    {
        public float friction { get; set; } = 0.4f;

        public float bounciness { get; set; }
    }
}
