// Stand-in for Unity's UnityEngine.AnimationClip: a blank placeholder clip (art is not rebuilt) that keeps its length.
namespace UnityEngine
{
    public class AnimationClip : Object
    {
        /// <summary>In seconds.</summary>
        public float length { get; internal set; }
    }
}
