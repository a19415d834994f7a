// Stand-in for Unity's UnityEngine.SerializeField: marks a private field as serialized (JsonUtility and Instantiate honour it).
using System;

namespace UnityEngine
{
    public class SerializeField : Attribute
    {
    }
}
