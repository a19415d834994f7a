// Stand-in for Unity's UnityEngine.Gradient: colour and alpha keys blended linearly.
using System;

namespace UnityEngine
{
    [Serializable]
    public class Gradient
    {
        /// <summary>Colour keys in time order; white from 0 to 1 by default, as Unity.</summary>
        public GradientColorKey[] colorKeys = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };

        /// <summary>Alpha keys in time order; opaque from 0 to 1 by default, as Unity.</summary>
        public GradientAlphaKey[] alphaKeys = { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };

        /// <summary>The colour at time: the colour keys and the alpha keys each blended linearly, clamped at the ends.</summary>
        public Color Evaluate(float time)
        {
            Color temp_color = colorKeys[0].color;
            for (int i = 1; i < colorKeys.Length && time > colorKeys[i - 1].time; i++)
            {
                temp_color = Color.Lerp(colorKeys[i - 1].color, colorKeys[i].color, (time - colorKeys[i - 1].time) / (colorKeys[i].time - colorKeys[i - 1].time));
            }
            float temp_alpha = alphaKeys[0].alpha;
            for (int i = 1; i < alphaKeys.Length && time > alphaKeys[i - 1].time; i++)
            {
                temp_alpha = Mathf.Lerp(alphaKeys[i - 1].alpha, alphaKeys[i].alpha, (time - alphaKeys[i - 1].time) / (alphaKeys[i].time - alphaKeys[i - 1].time));
            }
            temp_color.a = temp_alpha;
            return temp_color;
        }
    }
}
