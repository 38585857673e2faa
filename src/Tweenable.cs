/*
 * Base component for objects driven by a `Tween`. The tween writes its eased position into `value`
 * and calls the virtual `onMotion` hooks, which subclasses override to react. Subclasses create
 * `t`, call `start()` to play from the beginning and `update()` each frame to advance it. Both
 * calls do nothing while `t` is null. `getEasingFunction` turns an integer from the `easings` enum
 * into one of the static easing methods.
 */
using UnityEngine;

public class Tweenable : MonoBehaviour
{
    /// <summary>
    /// Written by the tween on each position change; with the default begin 0 and finish 1 it runs
    /// from 0 to 1.
    /// </summary>
    [HideInInspector]
    public float value;
    public Tween t;

    [HideInInspector]
    public float begin;

    /// <summary>
    /// Defaults to the linear curve.
    /// </summary>
    public easing easingFunc = None.easeNone;

    [HideInInspector]
    public float finish = 1f;
    [HideInInspector]
    public float duration = 1f;
    [HideInInspector]
    public bool useSeconds = true;
    public enum easings
    {
        /// <summary>
        /// Numbered in order from 0; `getEasingFunction` switches on these integers, so reordering
        /// them changes which curve a stored number selects.
        /// </summary>
        None=0,
        RegularEaseIn,
        RegularEaseOut,
        RegularEaseInOut,
        StrongEaseIn,
        StrongEaseOut,
        StrongEaseInOut,
        BackEaseIn,
        BackEaseOut,
        BackEaseInOut,
        ElasticEaseIn,
        ElasticEaseOut,
        ElasticEaseInOut,
        BounceEaseIn,
        BounceEaseOut,
        BounceEaseInOut
    }

    protected void start()
    {
        if (t != null)
            t.start();
    }

    protected void update()
    {
        // The tween only advances after `start()` and until it stops or finishes, so calling this
        // every frame beforehand changes nothing.
        if (t != null)
            t.updateTween();
    }

    protected easing getEasingFunction(int easingValue)
    {

        switch (easingValue)
        {
            case (int)easings.None:
                return None.easeNone;

            case (int)easings.RegularEaseIn:
                return Regular.easeIn;

            case (int)easings.RegularEaseOut:
                return Regular.easeOut;

            case (int)easings.RegularEaseInOut:
                return Regular.easeInOut;

            case (int)easings.StrongEaseIn:
                return Strong.easeIn;

            case (int)easings.StrongEaseOut:
                return Strong.easeOut;

            case (int)easings.StrongEaseInOut:
                return Strong.easeInOut;

            case (int)easings.BackEaseIn:
                return Back.easeIn;

            case (int)easings.BackEaseOut:
                return Back.easeOut;

            case (int)easings.BackEaseInOut:
                return Back.easeInOut;

            case (int)easings.ElasticEaseIn:
                return Elastic.easeIn;

            case (int)easings.ElasticEaseOut:
                return Elastic.easeOut;

            case (int)easings.ElasticEaseInOut:
                return Elastic.easeInOut;

            case (int)easings.BounceEaseIn:
                return Bounce.easeIn;

            case (int)easings.BounceEaseOut:
                return Bounce.easeOut;

            case (int)easings.BounceEaseInOut:
                return Bounce.easeInOut;
        }

		// Any integer outside 0 to 15 falls back to the linear curve.
		return None.easeNone;
    }

    /*
     * 
     * 
     * 
     *  
     *  EVENTS FUNCTIONS
     * 
     * 
     * 
     * 
     * 
     * 
     */
   public virtual void onMotionFinished(Tween tween)
    {

    }
    public virtual void onMotionLooped(Tween tween)
    {

    }
    /// <summary>
    /// Raised on every position write, including the one made when the tween rewinds.
    /// </summary>
    public virtual void onMotionChanged(Tween tween)
    {

    }
    public virtual void onMotionStarted(Tween tween)
    {

    }
    public virtual void onMotionStopped(Tween tween)
    {

    }
    public virtual void onMotionResumed(Tween tween)
    {

    }

}
