/// <summary>
/// Quadratic easing; EaseOut is −c·u(u − 2) + b with u = t/d, and the two halves of EaseInOut meet
/// at b + c/2 when t = d/2.
/// </summary>
class Quad:Ease
{
    static public double EaseIn(double t, double b, double c, double d)
    {
        return c * (t /= d) * t + b;
    }

    static public double EaseOut(double t, double b, double c, double d)
    {
        return -c * (t /= d) * (t - 2) + b;
    }

    static public double EaseInOut(double t, double b, double c, double d)
    {
        if ((t /= d / 2) < 1) return c / 2 * t * t + b;
        return -c / 2 * (--t * (t - 2) - 1) + b;
    }
}
