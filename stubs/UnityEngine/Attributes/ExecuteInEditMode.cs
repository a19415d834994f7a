// Stand-in for Unity's UnityEngine.ExecuteInEditMode: editor execution; no effect here.
using System;

namespace UnityEngine
{
    public class ExecuteInEditMode : Attribute
    {
    }
}
