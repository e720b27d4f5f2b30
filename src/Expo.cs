/*
 * Exponential easing on 2^(10(u − 1)). EaseIn subtracts 0.001c, which is close to the curve's
 * 2^-10·c floor. EaseOut and EaseInOut special-case t = d so that they return exactly b + c.
 */
using System;

class Expo : Ease
{
    static public double EaseIn(double t, double b, double c, double d)
    {
        return (t == 0) ? b : c * Math.Pow(2, 10 * (t / d - 1)) + b - c * 0.001;
    }

    static public double EaseOut(double t, double b, double c, double d)
    {
        return (t == d) ? b + c : c * (-Math.Pow(2, -10 * t / d) + 1) + b;
    }

    static public double EaseInOut(double t, double b, double c, double d)
    {
        if (t == 0) return b;
        if (t == d) return b + c;
        if ((t /= d / 2) < 1) return c / 2 * Math.Pow(2, 10 * (t - 1)) + b;
        return c / 2 * (-Math.Pow(2, -10 * --t) + 2) + b;
    }
}
