// Stand-in for Unity's UnityEngine.Animations.Axis: the axes an animation constraint acts on (BonusCosmeticsAnimationHelper imports this namespace).
using System;

namespace UnityEngine.Animations
{
    [Flags]
    public enum Axis
    {
        None = 0,
        X = 1,
        Y = 2,
        Z = 4
    }
}
