/*
 * Gives one sprite property a five-leg thump: it eases to 0.65 times the requested end, overshoots
 * to 1.2 times it, narrows through 0.85 and 1.05, and settles on the end. OnStart stores the
 * requested end and duration as bases and shapes the first leg. OnLoop, run by the base class
 * after each finished leg, restarts the clock and eases from the previous multiple to the next.
 */
using UnityEngine;

public class SelrolinGUIInterpolationThump : SelrolinGUIInterpolationInstance
{
    private Vector3 baseEnd;

    private float baseDuration;
    private float[] iterationMultiplier = new float[] { .65f, 1.2f, .85f, 1.05f, 1 };
    /// <summary>
    /// A leg lasts (1 − entry + 0.02 × iteration) × 0.45 × baseDuration, so a 1 s base gives a
    /// first leg of 0.135 s and a last of 0.036 s.
    /// </summary>
    private float[] timeMultiplier = new float[] { .7f, .8f, .9f, .95f, 1 };

    public SelrolinGUIInterpolationThump(int id, Sprite theSprite, SelrolinGUIInterpolation.ModTypes theModType, Vector3 theStart, Vector3 theEnd, float theDuration)
    {
        ID = id;
        obj = theSprite;
        modType = theModType;
        start = theStart;
        end = theEnd;
        duration = theDuration;
        time = 0;
        startTime = Time.realtimeSinceStartup;
        easeType = Interpolate.EaseType.EaseInOutSine;
        SelrolinGUIInterpolation.Pump.Register(OnEnterFrame, UpdateType.Update);
        Start();
    }

    public override void OnStart()
    {
        baseEnd = new UnityEngine.Vector3(end.x, end.y, end.z);
        baseDuration = duration;
        loop = true;
        maxIterations = 5;
        end = new UnityEngine.Vector3(baseEnd.x * iterationMultiplier[iteration], baseEnd.y * iterationMultiplier[iteration], baseEnd.z * iterationMultiplier[iteration]);
        duration = (1.0f - timeMultiplier[iteration]) * (baseDuration * .45f);
    }

    public override void OnComplete()
    { }

    public override void OnLoop()
    {
        time = 0;
        startTime = UnityEngine.Time.realtimeSinceStartup;
        duration = (1.0f - timeMultiplier[iteration] + (iteration * .02f)) * (baseDuration * .45f);
        easeType = Interpolate.EaseType.EaseInOutSine;
        start = new UnityEngine.Vector3(baseEnd.x * iterationMultiplier[iteration - 1], baseEnd.y * iterationMultiplier[iteration - 1], baseEnd.z * iterationMultiplier[iteration - 1]);
        end = new UnityEngine.Vector3(baseEnd.x * iterationMultiplier[iteration], baseEnd.y * iterationMultiplier[iteration], baseEnd.z * iterationMultiplier[iteration]);
    }
}
