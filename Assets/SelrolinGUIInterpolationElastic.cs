/// <summary>
/// Runs one sprite property through eight eased legs that overshoot and undershoot the requested
/// end before settling on it. OnStart keeps the requested end and duration as bases and aims the
/// first leg at 1.25 times the end. Each OnLoop, called by the base class when a leg finishes,
/// restarts the clock and eases from the previous multiple to the next.
/// </summary>
public class SelrolinGUIInterpolationElastic : SelrolinGUIInterpolationInstance
{
    private UnityEngine.Vector3 baseEnd;
    private float baseDuration;
    /// <summary>
    /// These are per-leg multiples of baseEnd; the final 1 lands the property exactly on the
    /// requested end.
    /// </summary>
    private float[] iterationMultiplier = new float[] { 1.25f, .8f, 1.15f, .95f, 1.03f, .98f, 1.01f, 1 };
    /// <summary>
    /// A leg lasts (1 − entry + 0.02 × iteration) × 0.45 × baseDuration, so entries near 1 give
    /// short legs. Iteration 1 gives 0.17 × 0.45 = 0.0765 of the base.
    /// </summary>
    private float[] timeMultiplier = new float[] { .65f, .85f, .85f, .95f, .96f, .98f, .99f, 1 };

    public SelrolinGUIInterpolationElastic(int id, Sprite theSprite, SelrolinGUIInterpolation.ModTypes theModType, UnityEngine.Vector3 theStart, UnityEngine.Vector3 theEnd, float theDuration)
    {
        ID = id;
        obj = theSprite;
        modType = theModType;
        start = theStart;
        end = theEnd;
        duration = theDuration;
        time = 0;
        startTime = UnityEngine.Time.realtimeSinceStartup;
        easeType = Interpolate.EaseType.EaseInOutSine;
        SelrolinGUIInterpolation.Pump.Register(OnEnterFrame, UpdateType.Update);
        Start();
    }

    public override void OnStart()
    {
        baseEnd = new UnityEngine.Vector3(end.x, end.y, end.z);
        baseDuration = duration;
        loop = true;
        maxIterations = 8;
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
        // Each leg starts where the previous one was aimed, so the value never jumps between legs.
        start = new UnityEngine.Vector3(baseEnd.x * iterationMultiplier[iteration - 1], baseEnd.y * iterationMultiplier[iteration - 1], baseEnd.z * iterationMultiplier[iteration - 1]);
        end = new UnityEngine.Vector3(baseEnd.x * iterationMultiplier[iteration], baseEnd.y * iterationMultiplier[iteration], baseEnd.z * iterationMultiplier[iteration]);
    }
}
