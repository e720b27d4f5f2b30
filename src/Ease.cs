/*
 * Abstract base of the easing classes, holding the angle constants that Sine and Elastic use.
 */
using System;

abstract class Ease
{
    protected const double TWO_PI = Math.PI * 2;
    protected const double HALF_PI = Math.PI / 2;
}
