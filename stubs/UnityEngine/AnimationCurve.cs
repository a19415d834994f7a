// Stand-in for Unity's UnityEngine.AnimationCurve: keys evaluated by cubic Hermite interpolation.
using System;

namespace UnityEngine
{
    [Serializable]
    public class AnimationCurve
    {
        /// <summary>The keys, in time order.</summary>
        public Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }

        /// <summary>A straight line from (timeStart, valueStart) to (timeEnd, valueEnd).</summary>
        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            float temp_slope = (valueEnd - valueStart) / (timeEnd - timeStart);
            return new AnimationCurve(new Keyframe(timeStart, valueStart, temp_slope, temp_slope), new Keyframe(timeEnd, valueEnd, temp_slope, temp_slope));
        }

        /// <summary>
        /// The curve's value at time: the Hermite spline through the two keys around it, using the
        /// first key's out tangent and the second's in tangent. Times outside the keys clamp to
        /// the end keys' values; no keys gives 0.
        /// </summary>
        public float Evaluate(float time)
        {
            if (keys == null || keys.Length == 0)
            {
                return 0f;
            }
            if (time <= keys[0].time)
            {
                return keys[0].value;
            }
            for (int i = 1; i < keys.Length; i++)
            {
                if (time <= keys[i].time)
                {
                    Keyframe temp_from = keys[i - 1];
                    Keyframe temp_to = keys[i];
                    float temp_span = temp_to.time - temp_from.time;
                    float temp_s = (time - temp_from.time) / temp_span;
                    float temp_s2 = temp_s * temp_s;
                    float temp_s3 = temp_s2 * temp_s;
                    return (2f * temp_s3 - 3f * temp_s2 + 1f) * temp_from.value
                        + (temp_s3 - 2f * temp_s2 + temp_s) * temp_from.outTangent * temp_span
                        + (-2f * temp_s3 + 3f * temp_s2) * temp_to.value
                        + (temp_s3 - temp_s2) * temp_to.inTangent * temp_span;
                }
            }
            return keys[keys.Length - 1].value;
        }
    }
}
