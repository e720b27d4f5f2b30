using UnityEngine;

public static class AnimationCurveExtensions
{
    /// <summary>
    /// Returns the duration of the curve
    /// </summary>
    /// <param name="curve"></param>
    /// <returns>the duration of the curve</returns>
    public static float Duration(this AnimationCurve curve)
    {
        // An empty curve has no duration and returns 0.
        if (curve.keys.Length < 1)
        {
            return 0f;
        }

        // Unity keeps keys sorted by time, so the last key is the end time.
        return curve.keys[curve.keys.Length - 1].time;
    }
}
