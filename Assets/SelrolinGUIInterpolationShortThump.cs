/// <summary>
/// Gives one sprite property a quick three-leg thump: it eases to 0.95 times the requested end,
/// swings to 1.05 times it, then settles on it. OnStart keeps the requested end and duration as
/// bases and shapes the first leg. OnLoop, called by the base class after each leg, restarts the
/// clock and moves to the next multiple.
/// </summary>
public class SelrolinGUIInterpolationShortThump : SelrolinGUIInterpolationInstance
{
    private UnityEngine.Vector3 baseEnd;
    private float baseDuration;
    private float[] iterationMultiplier = new float[] { .95f, 1.05f, 1 };
    /// <summary>
    /// A leg lasts (1 − entry + 0.02 × iteration) × 0.45 × baseDuration, so a 1 s base gives legs
    /// of 0.045 s, 0.0315 s and 0.018 s.
    /// </summary>
    private float[] timeMultiplier = new float[] { .9f, .95f, 1 };

    public SelrolinGUIInterpolationShortThump(int id, Sprite theSprite, SelrolinGUIInterpolation.ModTypes theModType, UnityEngine.Vector3 theStart, UnityEngine.Vector3 theEnd, float theDuration)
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
        // This must not exceed the array length, since OnLoop indexes both arrays by iteration and
        // the base class keeps iteration below this count.
        maxIterations = 3;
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
        // Each leg starts at the previous target, so the value moves without jumps.
        start = new UnityEngine.Vector3(baseEnd.x * iterationMultiplier[iteration - 1], baseEnd.y * iterationMultiplier[iteration - 1], baseEnd.z * iterationMultiplier[iteration - 1]);
        end = new UnityEngine.Vector3(baseEnd.x * iterationMultiplier[iteration], baseEnd.y * iterationMultiplier[iteration], baseEnd.z * iterationMultiplier[iteration]);
    }
}
