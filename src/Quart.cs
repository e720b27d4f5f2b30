/// <summary>
/// Quartic easing on (t/d)⁴. EaseOut and the second half of EaseInOut shift time so it ends at zero
/// and subtract from the target, so both halves meet at b + c/2.
/// </summary>
class Quart:Ease
{
    static public double EaseIn(double t, double b, double c, double d)
    {
        return c * (t /= d) * t * t * t + b;
    }

    static public double EaseOut(double t, double b, double c, double d)
    {
        return -c * ((t = t / d - 1) * t * t * t - 1) + b;
    }

    static public double EaseInOut(double t, double b, double c, double d)
    {
        if ((t /= d / 2) < 1) return c / 2 * t * t * t * t + b;
        return -c / 2 * ((t -= 2) * t * t * t - 2) + b;
    }
}
