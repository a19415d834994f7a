// Stand-in for Unity's UnityEngine.RangeAttribute: an inspector slider range; no effect here.
using System;

namespace UnityEngine
{
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }
}
