/*
 * Easing curves with one shared signature: t elapsed time, b start value, c total change, d
 * duration. Each returns b at t=0 and b+c at t=d, with a curve-specific path in between. The tween
 * calls them through its `easing` delegate with its begin, change and duration.
 */
using UnityEngine;

// Back
public class Back
{
    public static float easeIn(float t, float b, float c, float d)
    {
        float s = 1.70158f;
        // `t /= d` scales t to 0..1 inside the expression; s makes the value dip below b first,
        // e.g. t/d=0.2 gives 0.04*(0.5403-1.7016) = b-0.046c.
        return c * (t /= d) * t * ((s + 1) * t - s) + b;
    }

    public static float easeOut(float t, float b, float c, float d)
    {
        float s = 1.70158f;
        // The mirror of `easeIn`: t is shifted to -1..0, so the value overshoots past b+c before
        // settling.
        return c * ((t = t / d - 1) * t * ((s + 1) * t + s) + 1) + b;
    }

    public static float easeInOut(float t, float b, float c, float d)
    {
        float s = 1.70158f;
        // t is scaled to 0..2 over the two halves, and s grows by 1.525 so each half overshoots.
        if ((t /= d / 2) < 1) return c / 2 * (t * t * (((s *= (1.525f)) + 1) * t - s)) + b;
        return c / 2 * ((t -= 2) * t * (((s *= (1.525f)) + 1) * t + s) + 2) + b;
    }
}


// Bounce
public class Bounce
{
    public static float easeIn(float t, float b, float c, float d)
    {
        // Four parabolic arcs split at 1/2.75, 2/2.75 and 2.5/2.75 of the duration; e.g. t/d=0.5
        // falls in the second, giving 7.5625*0.0454^2+0.75 = b+0.766c.
        if ((t = t / d) < (1 / 2.75f))
        {
            return c * (7.5625f * t * t) + b;
        }
        else if (t < (2 / 2.75f))
        {
            return c * (7.5625f * (t -= (1.5f / 2.75f)) * t + 0.75f) + b;
        }
        else if (t < (2.5f / 2.75f))
        {
            return c * (7.5625f * (t -= (2.25f / 2.75f)) * t + 0.9375f) + b;
        }
        else
        {
            return c * (7.5625f * (t -= (2.625f / 2.75f)) * t + 0.984375f) + b;
        }
    }

    public static float easeOut(float t, float b, float c, float d)
    {
        // Mirrors `easeIn` in both time and value: the result is c minus `easeIn` at d-t.
        return c - easeIn(d - t, 0, c, d) + b;
    }

    public static float easeInOut(float t, float b, float c, float d)
    {
        // The first half plays `easeIn` at double speed for half the change; the second half plays
        // `easeOut` raised by c/2.
        if (t < d / 2) return easeIn(t * 2, 0, c, d) * .5f + b;
        else return easeOut(t * 2 - d, 0, c, d) * .5f + c * .5f + b;
    }
}


// Elastic
public class Elastic
{
    public static float easeIn(float t, float b, float c, float d)
    {
        // The period is 0.3 of the duration and s a quarter period; the exact ends are returned
        // early, and the swing grows as 2^(10(t-1)).
        if (t == 0) return b; if ((t /= d) == 1) return b + c; float p = d * .3f, a = c, s = p / 4, post = a;
        return -(post * Mathf.Pow(2, 10 * (t -= 1)) * Mathf.Sin((t * d - s) * (2 * Mathf.PI) / p)) + b;
    }

    public static float easeOut(float t, float b, float c, float d)
    {
        if (t == 0) return b; if ((t /= d) == 1) return b + c; float p = d * .3f, a = c, s = p / 4;
        return (a * Mathf.Pow(2, -10 * t) * Mathf.Sin((t * d - s) * (2 * Mathf.PI) / p) + c + b);
    }

    public static float easeInOut(float t, float b, float c, float d)
    {
        // t is scaled to 0..2, so t==2 is the exact end.
        if (t == 0) return b; if ((t /= d / 2) == 2) return b + c; float p = d * .3f, a = c, s = p / 4;

        if (t < 1)
        {
            float post = a;
            return -.5f * (post * Mathf.Pow(2, 10 * (t -= 1)) * Mathf.Sin((t * d - s) * (2 * Mathf.PI) / p)) + b;
        }
        float post2 = a;
        return post2 * Mathf.Pow(2, -10 * (t -= 1)) * Mathf.Sin((t * d - s) * (2 * Mathf.PI) / p) * .5f + c + b;
    }
}


// None
public class None
{
    public static float easeNone(float t, float b, float c, float d)
    {
        // E.g. t=0.25, b=0, c=1, d=1 gives 0.25; the other three methods here return the same
        // straight line.
        return c * t / d + b;
    }


    public static float easeIn(float t, float b, float c, float d)
    {
        return c * t / d + b;
    }

    public static float easeOut(float t, float b, float c, float d)
    {
        return c * t / d + b;
    }

    public static float easeInOut(float t, float b, float c, float d)
    {
        return c * t / d + b;
    }
}


// Regular
public class Regular
{
    public static float easeIn(float t, float b, float c, float d)
    {
        // Quadratic: t/d=0.5 gives b+0.25c.
        return c * (t /= d) * t + b;
    }

    public static float easeOut(float t, float b, float c, float d)
    {
        // t/d=0.5 gives -c*0.5*(-1.5) = b+0.75c.
        return -c * (t /= d) * (t - 2) + b;
    }

    public static float easeInOut(float t, float b, float c, float d)
    {
        if ((t /= d / 2) < 1) return c / 2 * t * t + b;
        // `--t` moves the second half to 0..1 before the downward parabola is applied.
        return -c / 2 * ((--t) * (t - 2) - 1) + b;
    }
}

// Strong
public class Strong
{
    public static float easeIn(float t, float b, float c, float d)
    {
        // Fifth power: t/d=0.5 gives b+c/32.
        return c * (t /= d) * t * t * t * t + b;
    }

    public static float easeOut(float t, float b, float c, float d)
    {
        return c * ((t = t / d - 1) * t * t * t * t + 1) + b;
    }

    public static float easeInOut(float t, float b, float c, float d)
    {
        if ((t /= d / 2) < 1) return c / 2 * t * t * t * t * t + b;
        return c / 2 * ((t -= 2) * t * t * t * t + 2) + b;
    }
}
