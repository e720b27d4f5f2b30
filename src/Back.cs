/// <summary>
/// Easing curves that overshoot: each method maps time t in [0, d] to a value moving from b toward
/// b + c, first pulling back past b. The four-argument forms fix the overshoot s at 1.70158, and
/// the five-argument forms take s from the caller. EaseInOut splits at d/2 and scales s by 1.525.
/// </summary>
class Back : Ease
{
    static public double EaseIn(double t, double b, double c, double d)
    {
        double s = 1.70158;
        t /= d;
        // At t = d/2 with s = 1.70158 this gives 0.25 × (2.70158 × 0.5 − 1.70158) ≈ −0.088, so the
        // value is b − 0.088c.
        return c * t * t * ((s + 1) * t - s) + b;
    }

    static public double EaseOut(double t, double b, double c, double d)
    {
        double s = 1.70158;
        t = (t / d) - 1;
        return c * (t * t * ((s + 1) * t + s) + 1) + b;
    }

    static public double EaseInOut(double t, double b, double c, double d)
    {
        double s = 1.70158;
        if ((t = t / (d / 2)) < 1)
        {
            s *= 1.525;
            return c / 2 * (t * t * ((s + 1) * t - s)) + b;
        }
        t -= 2;
        s *= 1.525;
        return c / 2 * (t * t * ((s + 1) * t + s) + 2) + b;
    }

    static public double EaseIn(double t, double b, double c, double d, double s)
    {
        return c * (t /= d) * t * ((s + 1) * t - s) + b;
    }

    static public double EaseOut(double t, double b, double c, double d, double s)
    {
        return c * ((t = t / d - 1) * t * ((s + 1) * t + s) + 1) + b;
    }

    static public double EaseInOut(double t, double b, double c, double d, double s)
    {
        if ((t = t / (d / 2)) < 1)
        {
            s *= 1.525;
            return c / 2 * (t * t * ((s + 1) * t - s)) + b;
        }
        t -= 2;
        s *= 1.525;
        return c / 2 * (t * t * ((s + 1) * t + s) + 2) + b;
    }
}
