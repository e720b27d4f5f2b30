/// <summary>
/// Quintic easing on (t/d)⁵, with EaseOut mirrored about the end and EaseInOut splitting at d/2; at
/// t = d/4, EaseIn gives b + c/1024.
/// </summary>
class Quint:Ease
{
    static public double EaseIn(double t, double b, double c, double d)
    {
        return c * (t /= d) * t * t * t * t + b;
    }

    static public double EaseOut(double t, double b, double c, double d)
    {
        return c * ((t = t / d - 1) * t * t * t * t + 1) + b;
    }

    static public double EaseInOut(double t, double b, double c, double d)
    {
        if ((t /= d / 2) < 1) return c / 2 * t * t * t * t * t + b;
        return c / 2 * ((t -= 2) * t * t * t * t + 2) + b;
    }
}
