// Stand-in for Unity's UnityEngine.Animations.Axis: the axes an animation constraint acts on. The
// game imports the namespace and uses none of its members.
namespace UnityEngine.Animations
{
    public enum Axis
    {
    }
}
