/// <summary>
/// Overshooting ease. t is elapsed time, b the start, c the change, d the duration.
/// </summary>
class Back : Ease
{
    static public double EaseIn(double t, double b, double c, double d)
    {
        // 1.70158 makes the curve dip about 10% below the start before rising.
        double s = 1.70158;
        double postFix = c;
        t /= d;
        return postFix * t * t * ((s + 1) * t - s) + b;
    }

    static public double EaseOut(double t, double b, double c, double d)
    {
        double s = 1.70158;
        double postFix = c;
        t = (t / d) - 1;
        return postFix * (t * t * ((s + 1) * t + s) + 1) + b;
    }

    /// <summary>
    /// The overshoot is scaled by 1.525 so each half keeps a similar dip.
    /// </summary>
    static public double EaseInOut(double t, double b, double c, double d)
    {
        double s = 1.70158;
        if ((t = t / (d / 2)) < 1)
        {
            double postFix = c / 2;
            double st = t * t;
            double s2 = s * (1.525);
            s = s2;
            return postFix * (st * ((s2 + 1) * t - s2)) + b;
        }
        double postFix2 = c / 2;
        double st2 = t - 2;
        t = st2;
        double st3 = st2 * t;
        double s2_2 = s * (1.525);
        s = s2_2;
        return postFix2 * (st3 * ((s2_2 + 1) * t + s2_2) + 2) + b;
    }

    /// <summary>
    /// These overloads take the overshoot s explicitly; s = 0 gives a plain cubic.
    /// </summary>
    static public double EaseIn(double t, double b, double c, double d, double s)
    {
        double postFix = c;
        return postFix*(t /= d) * t * ((s + 1) * t - s) + b;
    }

    static public double EaseOut(double t, double b, double c, double d, double s)
    {
        double postFix = c;
        return postFix*((t = t / d - 1) * t * ((s + 1) * t + s) + 1) + b;
    }

    static public double EaseInOut(double t, double b, double c, double d, double s)
    {
        if ((t = t / (d / 2)) < 1)
        {
            double postFix = c / 2;
            double st = t * t;
            double s2 = (s *= (1.525));

            return postFix * (st * ((s2 + 1) * t - s2)) + b;
        }
        double postFix2 = c / 2;
        double st2 = (t = t - 2) * t;
        double s22 = (s *= (1.525));

        return postFix2 * (st2 * ((s22 + 1) * t + s22) + 2) + b;
    }
}
