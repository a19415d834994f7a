// Stand-in for Unity's UnityEngine.CreateAssetMenuAttribute: an editor menu entry; no effect here.
using System;

namespace UnityEngine
{
    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }

        public string menuName { get; set; }

        public int order { get; set; }
    }
}
