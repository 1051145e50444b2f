/*
 * Spawns and runs SelrolinParticle2d sprites cut from one atlas region on one sprite layer. The
 * atlas constructor registers OnEnterFrame on the shared pump, but nothing happens until Start.
 * Each frame, the system spawns bursts while Active, toggles Active on the optional interval
 * timers, updates every particle, removes those queued through DestroyParticle, and destroys
 * itself once its lifespan passes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SelrolinParticle2dSystem
{
    public bool Active = false;
    public int ID = -1;

    public List<SelrolinParticle2d> Particles = new List<SelrolinParticle2d>();
    public List<SelrolinParticle2d> DestructionQueue = new List<SelrolinParticle2d>();

    /// <summary>
    /// The value -1 disables ActiveInterval, InactiveInterval and SystemLifespan; the others are in
    /// real-time seconds.
    /// </summary>
    public float ActiveInterval = -1;
    public float InactiveInterval = -1;
    public float SystemLifespan = -1;
    public float ParticleLifespan = 3;
    public float SpawnRate = 1;
    public float ParticleLifespanRandom = 0;
    public float SpawnRateRandom = 0;
    /// <summary>
    /// The spawn loop runs while i &lt; SpawnCount, so 2.5 spawns three particles per burst.
    /// </summary>
    public float SpawnCount = 1;

    public Vector2 Position = new Vector2(0,0);
    public Vector2 MinVelocity = new Vector2(-100, -100);
    public Vector2 MaxVelocity = new Vector2(100,100);
    public Vector2 InitialVelocity = new Vector2(0, 1.5f);
    public Vector2 InheritedVelocity = new Vector2(0,0);
    public Vector2 VelocityDampening = new Vector2(1,1);

    /// <summary>
    /// Each Random field is the full width of a spread centred on its base value, so
    /// PositionRandom.x 10 places spawns within ±5 of Position.x.
    /// </summary>
    public Vector2 PositionRandom = new Vector2(0,0);
    public Vector2 MinVelocityRandom = new Vector2(0,0);
    public Vector2 MaxVelocityRandom = new Vector2(0,0);
    public Vector2 InitialVelocityRandom = new Vector2(0,0);
    public Vector2 InheritedVelocityRandom = new Vector2(0,0);
    public Vector2 VelocityDampeningRandom = new Vector2(0, 0);

    public float MinAlpha = 0;
    public float MaxAlpha = 1;
    public float InitialAlpha = 1;
    public float InheritedAlpha = 0;
    public float AlphaDampening = 1;

    public float MinAlphaRandom = 0;
    public float MaxAlphaRandom = 0;
    public float InheritedAlphaRandom = 0;
    public float InitialAlphaRandom = 0;
    public float AlphaDampeningRandom = 0;

    public float MinScale = 0;
    public float MaxScale = 1;
    public float InitialScale = 1;
    public float InheritedScale = 0;
    public float ScaleDampening = 1;

    public float MinScaleRandom = 0;
    public float MaxScaleRandom = 0;
    public float InheritedScaleRandom = 0;
    public float InitialScaleRandom = 0;
    public float ScaleDampeningRandom = 0;

    protected bool hasStarted = false;
    protected bool hasStopped = false;

    protected int Layer;
    protected Material Atlas;
    public Rect TextureCoordinates = new Rect(0,0,0,0);

    protected float timeStarted = 0;
    protected float lastSpawnTime = 0;
    protected int pID = 0;
    protected float activityTimer = 0;

    public SelrolinParticle2dSystem()
    {
    }

    /// <summary>
    /// The parameterless constructor skips this registration.
    /// </summary>
    public SelrolinParticle2dSystem(Material atlas, Rect textureCoord, int layer)
    {
        Atlas = atlas;
        Layer = layer;
        TextureCoordinates = textureCoord;
        hasStopped = false;
        SelrolinGUIInterpolation.Pump.Register(OnEnterFrame, UpdateType.Update);
    }

    void CreateParticle()
    {
        Particles.Add(new SelrolinParticle2d(pID++, this, Atlas, Layer, TextureCoordinates,
            new Vector2(Position.x + RandomRange(PositionRandom.x), Position.y + RandomRange(PositionRandom.y)), 
            new Vector2(MinVelocity.x + RandomRange(MinVelocityRandom.x), MinVelocity.y + RandomRange(MinVelocityRandom.y)), 
            new Vector2(MaxVelocity.x + RandomRange(MaxVelocityRandom.x), MaxVelocity.y + RandomRange(MaxVelocityRandom.y)), 
            new Vector2(InitialVelocity.x + RandomRange(InitialVelocityRandom.x), InitialVelocity.y + RandomRange(InitialVelocityRandom.y)), 
            new Vector2(InheritedVelocity.x + RandomRange(InheritedVelocityRandom.x), InheritedVelocity.y + RandomRange(InheritedVelocityRandom.y)), 
            new Vector2(VelocityDampening.x + RandomRange(VelocityDampeningRandom.x), VelocityDampening.y + RandomRange(VelocityDampeningRandom.y)), 

            ParticleLifespan + RandomRange(ParticleLifespanRandom), 
            MinAlpha + RandomRange(MinAlphaRandom), 
            MaxAlpha + RandomRange(MaxAlphaRandom), 
            InheritedAlpha + RandomRange(InheritedAlphaRandom), 
            InitialAlpha + RandomRange(InitialAlphaRandom), 
            AlphaDampening + RandomRange(AlphaDampeningRandom),

            MinScale + RandomRange(MinScaleRandom), 
            MaxScale + RandomRange(MaxScaleRandom), 
            InheritedScale + RandomRange(InheritedScaleRandom),
            InitialScale + RandomRange(InitialScaleRandom), 
            ScaleDampening + RandomRange(ScaleDampeningRandom)));
    }

    /// <summary>
    /// Returns a value in [−val/2, val/2], and 0 gives exactly 0. Incrementing
    /// UnityEngine.Random.seed re-seeds the generator that all other callers share.
    /// </summary>
    float RandomRange(float val)
    {
        UnityEngine.Random.seed++;
        return UnityEngine.Random.Range(0, val) - (val * 0.5f);
    }

    public void DestroyParticle(SelrolinParticle2d theParticle)
    {
        // This only queues the particle. OnEnterFrame removes it after looping over Particles,
        // since changing a List inside foreach throws InvalidOperationException.
        DestructionQueue.Add(theParticle);
    }

    public void OnEnterFrame()
    {
        if (hasStarted)
        {
            if (Active)
            {
                // The threshold is redrawn each frame within ±SpawnRateRandom (the full value, not
                // half), so SpawnRate 1 with 0.2 spawns after 0.8–1.2 s. lastSpawnTime starts at
                // 0.
                if ((Time.realtimeSinceStartup - lastSpawnTime) > (SpawnRate + UnityEngine.Random.Range(-SpawnRateRandom, SpawnRateRandom)))
                {
                    for (int i = 0; i < SpawnCount; i++)
                    {
                        CreateParticle();
                    }
                    lastSpawnTime = Time.realtimeSinceStartup;
                }

                // activityTimer serves both phases. With both intervals set, the system alternates
                // between spawning and pausing; with only ActiveInterval set, it stays inactive
                // once that interval runs out.
                if (ActiveInterval != -1)
                {
                    if (Time.realtimeSinceStartup - activityTimer > ActiveInterval)
                    {
                        Active = false;
                        activityTimer = Time.realtimeSinceStartup;
                    }
                }
            }
            else
            {
                if (InactiveInterval != -1)
                {
                    if (Time.realtimeSinceStartup - activityTimer > InactiveInterval)
                    {
                        Active = true;
                        activityTimer = Time.realtimeSinceStartup;
                    }
                }
            }

            // Particles keep moving and expiring while inactive; only spawning is gated.
            foreach (SelrolinParticle2d theParticle in Particles)
            {
                theParticle.Update();
            }

            foreach (SelrolinParticle2d theParticle in DestructionQueue)
            {
                SpriteCollection.Remove(Layer, theParticle.spriteInstance);
                Particles.Remove(theParticle);
            }
            DestructionQueue.Clear();

            // SystemLifespan is measured from Start.
            if (SystemLifespan != -1)
            {
                if (Time.realtimeSinceStartup - timeStarted > SystemLifespan)
                    Destroy();
            }
        }
    }

    /// <summary>
    /// This neither re-registers with the pump nor resets hasStopped, so calling it cannot restart
    /// a stopped system.
    /// </summary>
    public void Start()
    {
        Active = true;
        hasStarted = true;
        timeStarted = Time.realtimeSinceStartup;
        activityTimer = Time.realtimeSinceStartup;
    }

    public void Stop()
    {
        // hasStopped limits UnRegister to a single call.
        if (!hasStopped)
        {
            SelrolinGUIInterpolation.Pump.UnRegister(OnEnterFrame, UpdateType.Update);
            hasStopped = true;
        }
    }

    public void Clear()
    {
        // The pump registration and Active are untouched, so an active system keeps spawning after
        // this.
        for (int i = 0; i < Particles.Count; i++)
        {
            SpriteCollection.Remove(Layer, Particles[i].spriteInstance);
            Particles[i] = null;
        }
        Particles.Clear();
    }

    public void Destroy()
    {
        Stop();
        Clear();
    }
}
