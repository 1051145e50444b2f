/*
 * Animates one property of a sprite (alpha, scale or screen position) from a start value to an end
 * value over a duration, driven by OnEnterFrame on the shared SelrolinGUIInterpolation.Pump. The
 * constructor fills the fields, picks an ease, registers and calls Start, which applies the start
 * value and then the OnStart hook. Each active frame eases by real elapsed time. When a leg ends,
 * the code snaps to the end value and either calls OnLoop for another leg or calls OnComplete and
 * OnStop, which unregisters from the pump.
 */
using UnityEngine;

public class SelrolinGUIInterpolationInstance
{
    public int ID;

    /// <summary>
    /// When this is null, Start, Rewind, Finish and an active OnEnterFrame call OnStop instead of
    /// touching it.
    /// </summary>
    public Sprite obj;

    /// <summary>
    /// For ALPHA and SCALE only x is read. For other mod types, x and y are offsets added to the
    /// sprite position captured in Start.
    /// </summary>
    public Vector3 start;
    public Vector3 end;
    public float duration;

    /// <summary>
    /// Counts finished legs when loop is set; the animation ends once this reaches maxIterations.
    /// </summary>
    public int iteration = 0;
    public int maxIterations = 0;
    public bool loop = false;
    public bool isActive;
    /// <summary>
    /// Both use the realtimeSinceStartup clock, so the easing ignores Time.timeScale.
    /// </summary>
    public float time;
    public float startTime;
    public Interpolate.EaseType easeType;
    public SelrolinGUIInterpolation.ModTypes modType;

    public Vector3 defaultStart;
    public Vector3 defaultEnd;

    public SelrolinGUIInterpolationInstance()
    { }

    public SelrolinGUIInterpolationInstance(int id, Sprite theSprite, SelrolinGUIInterpolation.ModTypes theModType, SelrolinGUIInterpolation.InterpolationTypes theInterpType, Vector3 theStart, Vector3 theEnd, float theDuration)
    {
        ID = id;
        obj = theSprite;
        modType = theModType;
        start = theStart;
        end = theEnd;
        duration = theDuration;
        time = 0;
        startTime = Time.realtimeSinceStartup;

        // Maps the requested style to a cubic ease; any other value falls back to linear.
        switch (theInterpType)
        {
            case SelrolinGUIInterpolation.InterpolationTypes.EASEIN:
                easeType = Interpolate.EaseType.EaseInCubic;
                break;
            case SelrolinGUIInterpolation.InterpolationTypes.EASEOUT:
                easeType = Interpolate.EaseType.EaseOutCubic;
                break;
            case SelrolinGUIInterpolation.InterpolationTypes.EASEINOUT:
                easeType = Interpolate.EaseType.EaseInOutCubic;
                break;
            default:
                easeType = Interpolate.EaseType.Linear;
                break;
        }

        // OnEnterFrame does nothing until Start sets isActive, so both steps are needed.
        SelrolinGUIInterpolation.Pump.Register(OnEnterFrame, UpdateType.Update);
        Start();
    }

    // Denotes when the iteration has begun
    public virtual void OnStart()
    { }

    // Denotes when the iteration has completed
    public virtual void OnComplete()
    { }

    // Denotes when the iteration has looped
    public virtual void OnLoop()
    { }

    // Denotes when the process is being destroyed.
    public virtual void OnStop()
    {
        SelrolinGUIInterpolation.Pump.UnRegister(OnEnterFrame, UpdateType.Update);
    }

    public void Start()
    {
        if (obj != null)
        {
            isActive = true;
            switch (modType)
            {
                case SelrolinGUIInterpolation.ModTypes.ALPHA:
                    obj.Alpha = start.x;
                    break;
                case SelrolinGUIInterpolation.ModTypes.SCALE:
                    obj.Scale = start.x;
                    break;
                default:
                    // Captures the current position as the origin for every later offset. Calling
                    // Start again re-captures it from wherever the sprite is at that moment.
                    defaultStart = new Vector3(obj.ScreenPosition.x, obj.ScreenPosition.y, 0);
                    defaultEnd = new Vector3(obj.ScreenPosition.x, obj.ScreenPosition.y, 0);
                    obj.ScreenPosition = new Rect(defaultStart.x + start.x, defaultStart.y + start.y, obj.ScreenPosition.width, obj.ScreenPosition.height);
                    break;
            }

            OnStart();
        }
        else
        {
            OnStop();
        }
    }

    // Pause very simply sets a boolean to false.
    public void Pause()
    {
        // startTime is left alone, so time spent paused still counts toward duration.
        isActive = false;
    }

    // Tell the process to begin again, if it is paused.
    public void Play()
    {
        isActive = true;
    }

    // Rewind forces the property back to its starting value.
    public void Rewind()
    {
        // Only the shown value is reset; startTime, iteration and isActive are untouched, so an
        // active instance is redrawn from elapsed time on its next frame.
        if (obj != null)
        {
            switch (modType)
            {
                case SelrolinGUIInterpolation.ModTypes.ALPHA:
                    obj.Alpha = start.x;
                    break;
                case SelrolinGUIInterpolation.ModTypes.SCALE:
                    obj.Scale = start.x;
                    break;
                default:
                    obj.ScreenPosition = new Rect(defaultStart.x + start.x, defaultStart.y + start.y, obj.ScreenPosition.width, obj.ScreenPosition.height);
                    break;
            }
        }
        else
        {
            OnStop();
        }
    }

    // Finish does not destroy the process, it will force the value to conclude on its last value.
    public void Finish()
    {
        // This leaves isActive and the pump registration alone, so an instance that is still
        // active keeps updating and can overwrite this value.
        if (obj != null)
        {
            switch (modType)
            {
                case SelrolinGUIInterpolation.ModTypes.ALPHA:
                    obj.Alpha = end.x;
                    break;
                case SelrolinGUIInterpolation.ModTypes.SCALE:
                    obj.Scale = end.x;
                    break;
                default:
                    obj.ScreenPosition = new Rect(defaultStart.x + end.x, defaultStart.y + end.y, obj.ScreenPosition.width, obj.ScreenPosition.height);
                    break;
            }
            OnComplete();
        }
        else
        {
            OnStop();
        }
    }

    // Called every frame by the pump; this is where all the work happens.
    public void OnEnterFrame()
    {
        if (isActive)
        {
            if (obj != null)
            {
                // Subclasses' OnLoop must reset startTime. Otherwise the next frame finds time ≥
                // duration again and ends the leg at once.
                time = Time.realtimeSinceStartup - startTime;
                if (time < duration)
                {
                    switch (modType)
                    {
                        case SelrolinGUIInterpolation.ModTypes.ALPHA:
                            // Ease receives the start, the total change, elapsed time and
                            // duration. For example, start 0, end 1, time 0.25 and duration 0.5
                            // under Linear give 0.5.
                            obj.Alpha = Interpolate.Ease(easeType)(start.x, end.x - start.x, time, duration);
                            break;
                        case SelrolinGUIInterpolation.ModTypes.SCALE:
                            obj.Scale = Interpolate.Ease(easeType)(start.x, end.x - start.x, time, duration);
                            break;
                        default:
                            // x and y are eased separately and added to the captured origin; width
                            // and height stay as they are.
                            obj.ScreenPosition = new Rect(defaultStart.x + Interpolate.Ease(easeType)(start.x, end.x - start.x, time, duration)
                                , defaultStart.y + Interpolate.Ease(easeType)(start.y, end.y - start.y, time, duration), obj.ScreenPosition.width, obj.ScreenPosition.height);
                            break;
                    }
                }
                else
                {
                    // finish
                    switch (modType)
                    {
                        case SelrolinGUIInterpolation.ModTypes.ALPHA:
                            obj.Alpha = end.x;
                            break;
                        case SelrolinGUIInterpolation.ModTypes.SCALE:
                            obj.Scale = end.x;
                            break;
                        default:
                            obj.ScreenPosition = new Rect(defaultStart.x + end.x, defaultStart.y + end.y, obj.ScreenPosition.width, obj.ScreenPosition.height);
                            break;
                    }
                    // The end value is written first, so each leg lands exactly on end even after
                    // a late frame. Because iteration is incremented before the check,
                    // maxIterations 3 allows legs 0, 1 and 2.
                    if (loop)
                    {
                        iteration++;
                        if (iteration < maxIterations)
                        {
                            OnLoop();
                        }
                        else
                        {
                            isActive = false;
                            OnComplete();

                            OnStop();
                        }
                    }
                    else
                    {
                        isActive = false;
                        OnComplete();

                        OnStop();
                    }
                }
            }
            else
            {
                OnStop();
            }
        }
    }
}
