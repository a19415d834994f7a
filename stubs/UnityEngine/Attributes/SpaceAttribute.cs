// Stand-in for Unity's UnityEngine.SpaceAttribute: an inspector gap; no effect here.
using System;

namespace UnityEngine
{
    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute()
        {
        }

        public SpaceAttribute(float height)
        {
        }
    }
}
