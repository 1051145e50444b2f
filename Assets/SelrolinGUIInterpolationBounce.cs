/// <summary>
/// Drives one sprite property through a ten-leg bounce: the first leg eases in from the given start
/// to the given end, then odd legs ease out from that end toward a fraction of it and even legs
/// ease back in to it. OnStart keeps the requested end and duration as bases, and OnLoop, which the
/// base class calls after each leg, sets the next leg's endpoints, ease and length.
/// </summary>
public class SelrolinGUIInterpolationBounce : SelrolinGUIInterpolationInstance
{
    private UnityEngine.Vector3 baseEnd;
    private float baseDuration;
    /// <summary>
    /// Indexed by iteration. Odd legs head to baseEnd times the entry, and even legs return from
    /// the previous entry. The final entry 1 makes the last leg finish on baseEnd.
    /// </summary>
    private float[] iterationMultiplier = new float[] { .45f, .55f, .55f, .8f, .8f, .95f, .96f, .98f, .99f, 1 };

    public SelrolinGUIInterpolationBounce(int id, Sprite theSprite, SelrolinGUIInterpolation.ModTypes theModType, UnityEngine.Vector3 theStart, UnityEngine.Vector3 theEnd, float theDuration)
    {
        ID = id;
        obj = theSprite;
        modType = theModType;
        start = theStart;
        end = theEnd;
        duration = theDuration;
        time = 0;
        startTime = UnityEngine.Time.realtimeSinceStartup;
        easeType = Interpolate.EaseType.EaseInQuad;
        SelrolinGUIInterpolation.Pump.Register(OnEnterFrame, UpdateType.Update);
        OnEnterFrame();
        UnityEngine.Debug.Log("Registered Animation with pump: " + SelrolinGUIInterpolation.Pump.ToString() + "   id: " + id + "     modType: " + theModType.ToString());
        Start();
    }

    public override void OnStart()
    {
        baseEnd = new UnityEngine.Vector3(end.x, end.y, end.z);
        baseDuration = duration;
        loop = true;
        maxIterations = 10;
        // The first leg takes 0.55 × 0.45 = 0.2475 of the requested duration, so a 2 s request
        // gives about 0.5 s.
        duration = (1.0f - iterationMultiplier[iteration]) * (baseDuration * .45f);
    }

    public override void OnComplete()
    { }

    public override void OnLoop()
    {
        time = 0;
        startTime = UnityEngine.Time.realtimeSinceStartup;
        // Each later leg adds 0.02 per iteration to the remainder. Iteration 1 gives (1 − 0.55 +
        // 0.02) × 0.45 = 0.2115 of the base, and iteration 9 gives 0.18 × 0.45 = 0.081.
        duration = (1.0f - iterationMultiplier[iteration] + (iteration * .02f)) * (baseDuration * .45f);
        if ((iteration % 2) == 1)
        {
            easeType = Interpolate.EaseType.EaseOutQuad;
            start = new UnityEngine.Vector3(baseEnd.x, baseEnd.y, baseEnd.z);
            end = new UnityEngine.Vector3(baseEnd.x * iterationMultiplier[iteration], baseEnd.y * iterationMultiplier[iteration], baseEnd.z * iterationMultiplier[iteration]);
        }
        else
        {
            easeType = Interpolate.EaseType.EaseInQuad;
            start = new UnityEngine.Vector3(baseEnd.x * iterationMultiplier[iteration - 1], baseEnd.y * iterationMultiplier[iteration - 1], baseEnd.z * iterationMultiplier[iteration - 1]);
            end = new UnityEngine.Vector3(baseEnd.x, baseEnd.y, baseEnd.z);
        }
    }
}
