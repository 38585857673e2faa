using UnityEngine;
using System;

/// <summary>
/// Moves a Tweenable's value from begin to finish over duration through an easing function. Time
/// advances only when updateTween is called while running.
/// </summary>
public class Tween
{
    public bool isPlaying;
    private Tweenable obj;

    public easing func;

    public float begin;
    private float change;

    public bool useSeconds;

    public bool looping;

    private float _duration;
    private float _time;
    private float _fps;
    private float _position;
    private float _startTime;
    private float _finish;

    private bool running;

    private Type objType;
    private System.Reflection.MemberInfo objMember;


    /*
     * 
     * easing function, start position, end position, duration, isSeconds
     * 
     */
    public Tween(Tweenable obj, easing func, float begin, float finish, float duration, bool useSeconds)
    {
        init(obj, func, begin, finish, duration, useSeconds);
    }

    public Tween(Tweenable obj)
    {
        // Defaults: linear, 0 to 1 over 1 second, in seconds mode.
        init(obj, None.easeNone, 0, 1, 1, true);
    }


    /*
     *
     * GETTER SETTER
     *
     */

    // motion time in seconds(or frames when isSeconds is set to false)
    public float time
    {
        get { return _time; }
        set
        {
            float t = value;
            // Looping keeps the overflow: duration 2, t 2.5 restarts at 0.5. Otherwise seconds
            // mode clamps to duration for one final update before stopping.
            if (t > duration) {
                if (looping){
                    rewind(t - _duration);
                    update();
                    obj.onMotionLooped(this);
                } else {
                    if (useSeconds) {
                        _time = _duration;
                        update();
                    }
                    stop();
                    obj.onMotionFinished(this);
                }
            } else if (t < 0) {
                // Negative times clamp to 0.
                rewind();
                update();
            } else {
                _time = t;
                update();
            }
        }

    }
    // duration of the motion in seconds (or frames when isSeconds is set to false) - changing the time (or FPS) updates the position
    public float duration {
        get { return _duration; }
        set {
            // Zero or negative becomes infinity, so the tween never finishes and linear easing
            // stays at begin (c·t/∞ = 0).
            _duration = (value <= 0)? float.PositiveInfinity : value;
        }
    }
    // frames per second (only when isSeconds is false)
    public float FPS
    {
        get { return _fps; }
        set
        {
            // This local holds the playing state, because stopTween clears the field.
            bool isPlaying = this.isPlaying;
            stopTween();
            _fps = value;
            if (isPlaying)
                startTween();
        }
    }

    // set position in the function
    private void setPosition(float p)
    {
        obj.value = p;
        obj.onMotionChanged(this);
    }

    // gets the current position of the Tween
    public float position
    {
        get
        {
            return getPosition();
        }
        set
        {
            setPosition(value);
        }
    }

    // gets the position of the Tween at any given time
    public float getPosition()
    {
        return getPosition(0);
    }

    // gets the position of the Tween at any given time
    public float getPosition(float t)
    {
        // 0 means "current time", so getPosition(0) equals getPosition().
        if (t == 0)
            t = _time;

        return func(t / 1f, begin, change, _duration);
    }

    // the farethest time the motion will tween
    public float finish
    {
        get { return begin + change; }
        // Stored as change relative to begin, so set begin first. With begin 2 and finish 5,
        // change is 3; setting begin to 4 afterwards moves finish to 7.
        set { change = value - begin; }
    }



    void init(Tweenable obj, easing func, float begin, float finish, float duration, bool useSeconds)
    {
        _startTime = getTimer();
        this.obj = obj;
        this.func = func;
        this.begin = begin;
        this.finish = finish;
        this.duration = duration;
        this.useSeconds = useSeconds;
    }

    public void continueTo(float finish, float duration)
    {
        // Continues from the current position. A duration of 0 keeps the existing duration.
        begin = position;
        this.finish = finish;
        if (duration != 0)
        {
            this.duration = duration;
        }
        start();
    }

    public void yoyo()
    {
        // The old begin becomes the target and the elapsed time becomes the duration, so the
        // motion retraces at the same length.
        continueTo(begin, time);
    }



    /*
     * 
     * 
     * 
     * 
     *  MOTION CONTROL
     * 
     * 
     * 
     * 
     * 
     */

    // start the tween motion from the beginning
    public void start()
    {
        // Always restarts from time 0.
        rewind();
        startTween();
        obj.onMotionStarted(this);
    }

    public void stop()
    {
        stopTween();
        obj.onMotionStopped(this);
    }

    public void resume()
    {
        fixTime();
        startTween();
        obj.onMotionResumed(this);
    }

    // rewinds the motion to t, or to the beginning if no paramater was provided
    public void rewind()
    {
        rewind(0);
    }
    public void rewind(float t)
    {
        _time = t;
        fixTime();
        update();
    }

    // fast forwards the motion to duration
    public void fforward()
    {
        time = _duration;
        fixTime();
    }

    public void nextFrame()
    {
        if (useSeconds)
        {
            // Seconds mode uses elapsed real time since _startTime; frame mode advances one unit
            // per call.
            time = getTimer() - _startTime;
        }
        else
        {
            time = _time + 1;
        }
    }


    public void prevFrame()
    {
        // Does nothing in seconds mode.
        if (!useSeconds)
        {
            time = _time - 1;
        }
    }

    /*
     * 
     * 
     * 
     *  PRIVATE
     * 
     *
     * 
     */

    // fix time to prevent skiping after tween has been stopped or time has been changed
    private void fixTime()
    {
        if (useSeconds){ 
            // Shifts the start so that elapsed time equals _time, which avoids a jump after a
            // pause or seek. Example: time 1.5 at real time 10 gives _startTime 8.5.
            _startTime = getTimer() - _time;
        }
    }

    // update object according current time position
    private void update()
    {
        position = getPosition(_time);
    }


    private float getTimer()
    {
        // Real time ignores Time.timeScale.
        return Time.realtimeSinceStartup;
    }

    private void stopTween()
    {
        running = false;
        isPlaying = false;
    }
    private void startTween()
    {
        running = true;
        isPlaying = true;
    }

    public void updateTween()
    {
        // The owner must call this every frame; Tween has no Update of its own.
        if (running)
            nextFrame();
    }
}
