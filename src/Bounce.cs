/// <summary>
/// Bounce curves built from four parabolic arcs. EaseOut picks an arc by where t/d falls against 1,
/// 2 and 2.5 over 2.75, and each arc reaches exactly c at its right end. EaseIn replays EaseOut
/// backwards in time, and EaseInOut runs EaseIn then EaseOut at double speed, each scaled to half
/// of c.
/// </summary>
class Bounce:Ease
{
    static public double EaseOut(double t, double b, double c, double d)
    {
        if ((t /= d) < (1 / 2.75))
        {
            return c * (7.5625 * t * t) + b;
        }
        else if (t < (2 / 2.75))
        {
            return c * (7.5625 * (t -= (1.5 / 2.75)) * t + .75) + b;
        }
        else if (t < (2.5 / 2.75))
        {
            return c * (7.5625 * (t -= (2.25 / 2.75)) * t + .9375) + b;
        }
        else
        {
            return c * (7.5625 * (t -= (2.625 / 2.75)) * t + .984375) + b;
        }
    }

    static public double EaseIn(double t, double b, double c, double d)
    {
        return c - Bounce.EaseOut(d - t, 0, c, d) + b;
    }

    static public double EaseInOut(double t, double b, double c, double d)
    {
        if (t < d / 2) return Bounce.EaseIn(t * 2, 0, c, d) * .5 + b;
        else return Bounce.EaseOut(t * 2 - d, 0, c, d) * .5 + c * .5 + b;
    }
}
