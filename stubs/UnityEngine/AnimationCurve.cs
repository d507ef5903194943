// Stands in for the Unity engine's AnimationCurve (the ease-in-out curves the callers make).
using System;

namespace UnityEngine
{
    [Serializable]
    public class AnimationCurve
    {
        float t0, v0, t1, v1;

        public static AnimationCurve EaseInOut(float t0, float v0, float t1, float v1) =>
            new AnimationCurve { t0 = t0, v0 = v0, t1 = t1, v1 = v1 };

        // Zero slope at both keys; clamped outside them.
        public float Evaluate(float t)
        {
            if (t <= t0) return v0;
            if (t >= t1) return v1;
            float s = (t - t0) / (t1 - t0);
            return v0 + (v1 - v0) * s * s * (3 - 2 * s);
        }
    }
}
