/*
 * Elastic easing: a sine wave with period p under an exponential envelope 2^(±10u), so values
 * swing past the target before settling. Every method returns b at t = 0 and b + c at the end
 * before doing any wave math. The four-argument forms fix amplitude and period; the six-argument
 * forms take a and p, and choose the phase s so that the wave still meets the endpoints.
 */
using System;

class Elastic : Ease
{
    /// <summary>
    /// a starts at 0, so the first branch always runs: the amplitude becomes c and the
    /// phase s becomes p/4. The period p is 0.3 of the duration.
    /// </summary>
    static public double EaseIn(double t, double b, double c, double d)
    {
        double a = 0d;
        double p = d * 0.3d;

        if (t == 0d) return b;
        if ((t /= d) == 1d) return b + c;

        double s;
        if (a <= Math.Abs(c))
        {
            a = c;
            s = p / 4;
        }
        else {
            s = p / TWO_PI * Math.Asin(c / a);
        }

        // Here t − 1 runs from −1 to 0, so the envelope grows from 2^-10 to 1; with s = p/4 the
        // sine argument at the end is −π/2, which gives −(c · 1 · −1) + b = b + c.
        return -(a * Math.Pow(2, 10 * (t -= 1)) * Math.Sin((t * d - s) * TWO_PI / p)) + b;
    }

    static public double EaseOut(double t, double b, double c, double d)
    {
        double a = 0d;
        double p = d * 0.3d;

        if (t == 0d) return b;
        if ((t /= d) == 1d) return b + c;

        double s;
        if (a <= Math.Abs(c))
        {
            a = c;
            s = p / 4;
        }
        else {
            s = p / TWO_PI * Math.Asin(c / a);
        }

        // The envelope 2^(−10u) decays from 1, so the wave around b + c shrinks; at u = 0 with s =
        // p/4 the sine is −1, which would give b.
        return a * Math.Pow(2, -10 * t) * Math.Sin((t * d - s) * TWO_PI / p) + c + b;
    }

    static public double EaseInOut(double t, double b, double c, double d)
    {
        double a = 0d;
        // The period is 0.45 of d, and t is counted in half durations from here on, so 2 marks the
        // end.
        double p = d * (0.3d * 1.5d);

        if (t == 0d) return b;
        if ((t /= d / 2) == 2d) return b + c;

        double s;
        if (a <= Math.Abs(c))
        {
            a = c;
            s = p / 4;
        }
        else {
            s = p / TWO_PI * Math.Asin(c / a);
        }

        if (t < 1) return -.5 * (a * Math.Pow(2, 10 * (t -= 1)) * Math.Sin((t * d - s) * TWO_PI / p)) + b;
        return a * Math.Pow(2, -10 * (t -= 1)) * Math.Sin((t * d - s) * TWO_PI / p) * .5 + c + b;
    }

    /// <summary>
    /// The caller supplies amplitude a and period p. p = 0 falls back to 0.3 of d, and an amplitude
    /// not above |c| is replaced by c.
    /// </summary>
    static public double EaseIn(double t, double b, double c, double d, double a, double p)
    {
        if (t == 0d) return b;
        if ((t /= d) == 1d) return b + c;
        if (p == 0d) p = d * 0.3d;

        double s;
        if (a <= Math.Abs(c))
        {
            a = c;
            s = p / 4;
        }
        else {
            // A larger amplitude takes its phase from Math.Asin(c / a) so the wave ends on the
            // target: for a = 2c, s = p/12 and EaseIn ends at −(2c · sin(−π/6)) = c.
            s = p / TWO_PI * Math.Asin(c / a);
        }

        return -(a * Math.Pow(2, 10 * (t -= 1)) * Math.Sin((t * d - s) * TWO_PI / p)) + b;
    }

    static public double EaseOut(double t, double b, double c, double d, double a, double p)
    {
        if (t == 0d) return b;
        if ((t /= d) == 1d) return b + c;
        if (p == 0d) p = d * 0.3d;

        double s;
        if (a <= Math.Abs(c))
        {
            a = c;
            s = p / 4;
        }
        else {
            s = p / TWO_PI * Math.Asin(c / a);
        }

        return a * Math.Pow(2, -10 * t) * Math.Sin((t * d - s) * TWO_PI / p) + c + b;
    }

    static public double EaseInOut(double t, double b, double c, double d, double a, double p)
    {
        if (t == 0d) return b;
        if ((t /= d / 2) == 2d) return b + c;
        if (p == 0d) p = d * (0.3d * 1.5d);

        double s;
        if (a <= Math.Abs(c))
        {
            a = c;
            s = p / 4;
        }
        else {
            s = p / TWO_PI * Math.Asin(c / a);
        }

        if (t < 1) return -.5 * (a * Math.Pow(2, 10 * (t -= 1)) * Math.Sin((t * d - s) * TWO_PI / p)) + b;
        return a * Math.Pow(2, -10 * (t -= 1)) * Math.Sin((t * d - s) * TWO_PI / p) * .5 + c + b;
    }
}
