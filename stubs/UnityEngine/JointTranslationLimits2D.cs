// Stand-in for Unity's UnityEngine.JointTranslationLimits2D: how far a slider joint may travel.
namespace UnityEngine
{
    public struct JointTranslationLimits2D
    {
        public float max { get; set; }
    }
}
