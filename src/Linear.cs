/// <summary>
/// Linear interpolation under all four names, b + c·t/d: for example t = 1, d = 4, b = 0, c = 8
/// gives 2.
/// </summary>
class Linear:Ease
{
    static public double EaseNone(double t, double b, double c, double d)
    {
        return c * t / d + b;
    }
    static public double EaseIn(double t, double b, double c, double d)
    {
        return c * t / d + b;
    }

    static public double EaseOut(double t, double b, double c, double d)
    {
        return c * t / d + b;
    }

    static public double EaseInOut(double t, double b, double c, double d)
    {
        return c * t / d + b;
    }
}
