// Stand-in for Unity's UnityEngine.HeaderAttribute: an inspector heading; no effect here.
using System;

namespace UnityEngine
{
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }
}
