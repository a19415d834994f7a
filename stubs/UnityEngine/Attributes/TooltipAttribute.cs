// Stand-in for Unity's UnityEngine.TooltipAttribute: an inspector tooltip; no effect here.
using System;

namespace UnityEngine
{
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }
}
