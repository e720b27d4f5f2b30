/// <summary>
/// Cubic easing: EaseIn returns b + c·(t/d)³, EaseOut mirrors it about the end, and EaseInOut
/// applies each half over d/2, giving b + c/2 at t = d/2.
/// </summary>
class Cubic:Ease
{
    static public double EaseIn(double t, double b, double c, double d)
    {
        return c * (t /= d) * t * t + b;
    }

    static public double EaseOut(double t, double b, double c, double d)
    {
        return c * ((t = t / d - 1) * t * t + 1) + b;
    }

    static public double EaseInOut(double t, double b, double c, double d)
    {
        if ((t = t / (d / 2)) < 1) return c / 2 * t * t * t + b;
        return c / 2 * ((t -= 2) * t * t + 2) + b;
    }
}
