// Stand-in for Unity's UnityEngine.Collider2D: a 2D shape with its physics material; it touches only what the host reports it touching.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        /// <summary>The colliders the host reports in contact with this one.</summary>
        internal readonly List<Collider2D> m_touching = new List<Collider2D>();

        public PhysicsMaterial2D sharedMaterial { get; set; }

        public bool IsTouchingLayers(int layerMask)
        {
            return m_touching.Exists(c => ((1 << c.gameObject.layer) & layerMask) != 0);
        }
    }
}
