/*
 * Sine easing from quarter and half cosine waves; at t = d/2, EaseInOut gives −c/2·(cos(π/2) − 1)
 * + b = b + c/2.
 */
using System;

class Sine:Ease
{
    static public double EaseIn(double t, double b, double c, double d)
    {
        return -c * Math.Cos(t / d * HALF_PI) + c + b;
    }

    static public double EaseOut(double t, double b, double c, double d)
    {
        return c * Math.Sin(t / d * HALF_PI) + b;
    }

    static public double EaseInOut(double t, double b, double c, double d)
    {
        return -c / 2 * (Math.Cos(Math.PI * t / d) - 1) + b;
    }
}
