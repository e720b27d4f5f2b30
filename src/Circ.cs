/*
 * Circular-arc easing using Math.Sqrt of 1 − u², with u being t scaled by the duration; t outside
 * [0, d] makes the root's argument negative and yields NaN.
 */
using System;

class Circ:Ease
{
    static public double EaseIn(double t, double b, double c, double d)
    {
        return -c * (Math.Sqrt(1 - (t /= d) * t) - 1) + b;
    }

    static public double EaseOut(double t, double b, double c, double d)
    {
        return c * Math.Sqrt(1 - (t = t / d - 1) * t) + b;
    }

    static public double EaseInOut(double t, double b, double c, double d)
    {
        if ((t /= d / 2) < 1) return -c / 2 * (Math.Sqrt(1 - t * t) - 1) + b;
        return c / 2 * (Math.Sqrt(1 - (t -= 2) * t) + 1) + b;
    }
}
