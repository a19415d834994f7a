// Stand-in for Unity's UnityEngine.RequireComponent: the components a script needs; no effect here.
using System;

namespace UnityEngine
{
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent)
        {
        }
    }
}
