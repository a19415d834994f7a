// Stand-in for Unity's UnityEngine.GradientColorKey: a colour at a time of a Gradient.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct GradientColorKey
    {
        public Color color;
        public float time;

        public GradientColorKey(Color col, float time)
        {
            this.color = col;
            this.time = time;
        }
    }
}
