/*
 * Simulates one particle owned by a SelrolinParticle2dSystem. The constructor creates and layers
 * its sprite. Each Update ages the particle, steps its velocity, position, alpha and scale, and
 * writes them to the sprite. Once its lifespan has passed, it asks its owner to queue it, and the
 * owner removes it after updating all particles.
 */
using UnityEngine;

public class SelrolinParticle2d
{
    public int ID;
    public Sprite spriteInstance;

    private SelrolinParticle2dSystem Owner;
    private Material Atlas;
    private int Layer;
    private Rect TextureCoord;

    /// <summary>
    /// Held in unscaled units; the sprite's screen rectangle multiplies it by GUIAtlas.AspectMod.
    /// </summary>
    private Vector2 Position;
    private Vector2 InitialPosition;
    private Vector2 MinVelocity;
    private Vector2 MaxVelocity;
    private Vector2 Velocity;
    private Vector2 InitialVelocity;
    /// <summary>
    /// Added to Velocity on every update before dampening and clamping, so it acts as a constant
    /// per-update acceleration.
    /// </summary>
    private Vector2 InheritedVelocity;
    private Vector2 VelocityDampening;
    private float Lifespan;

    private float MinAlpha;
    private float MaxAlpha;
    private float InheritedAlpha;
    private float InitialAlpha;
    private float AlphaDampening;
    private float Alpha;

    private float MinScale;
    private float MaxScale;
    private float InheritedScale;
    private float InitialScale;
    private float ScaleDampening;
    private float Scale;

    private float timeStarted;

    public SelrolinParticle2d()
    {
    }

    public SelrolinParticle2d(int id, SelrolinParticle2dSystem owner, Material atlas, int layer, Rect textureCoord, Vector2 position, Vector2 minVelocity, Vector2 maxVelocity,
        Vector2 initialVelocity, Vector2 inheritedVelocity, Vector2 velocityDampening,
        float lifespan, float minAlpha, float maxAlpha, float inheritedAlpha, float initialAlpha, float alphaDampening,
        float minScale, float maxScale, float inheritedScale, float initialScale, float scaleDampening)
    {
        ID = id;
        Owner = owner;
        Atlas = atlas;
        Layer = layer;
        TextureCoord = textureCoord;
        Position = position;
        InitialPosition = position;
        MinVelocity = minVelocity;
        MaxVelocity = maxVelocity;
        InitialVelocity = initialVelocity;
        Velocity = initialVelocity;
        InheritedVelocity = inheritedVelocity;
        VelocityDampening = velocityDampening;
        AlphaDampening = alphaDampening;
        ScaleDampening = scaleDampening;

        Lifespan = lifespan;
        MinAlpha = minAlpha;
        MaxAlpha = maxAlpha;
        InheritedAlpha = inheritedAlpha;
        InitialAlpha = initialAlpha;
        Alpha = initialAlpha;
        MinScale = minScale;
        MaxScale = maxScale;
        InheritedScale = inheritedScale;
        InitialScale = initialScale;
        Scale = initialScale;

        // The sprite joins its layer before its rectangles are set. Alpha and scale reach it only
        // on the first Update.
        spriteInstance = new Sprite(Atlas);
        SpriteCollection.PushBack(Layer, spriteInstance);
        spriteInstance.TexturePosition = new Rect(TextureCoord);
        spriteInstance.ScreenPosition = new Rect(Position.x * GUIAtlas.AspectMod.x, Position.y * GUIAtlas.AspectMod.y, 
            spriteInstance.TexturePosition.width * GUIAtlas.AspectMod.x, spriteInstance.TexturePosition.height * GUIAtlas.AspectMod.y);

        timeStarted = Time.realtimeSinceStartup;

    }

    public void Update()
    {
        // Age is measured in real time from construction. With no owner, an expired particle stays
        // on screen and no longer changes.
        if (Time.realtimeSinceStartup - timeStarted > Lifespan)
        {
            if (Owner != null)
                Owner.DestroyParticle(this);
        }
        else
        {
            // Velocity is applied whole once per call and is not scaled by frame time.
            Vector2 tempVelocity = new Vector2(Velocity.x, Velocity.y);
            tempVelocity += InheritedVelocity;
            tempVelocity.x *= VelocityDampening.x;
            tempVelocity.y *= VelocityDampening.y;

            // The min clamp runs before the max clamp, so if a min exceeds its max, the max wins.
            // For example, velocity (0,1.5), inherited (0,−0.5) and dampening (0.9,0.9) give
            // (0,0.9).
            tempVelocity.x = (tempVelocity.x < MinVelocity.x ? MinVelocity.x : tempVelocity.x);
            tempVelocity.x = (tempVelocity.x > MaxVelocity.x ? MaxVelocity.x : tempVelocity.x);
            tempVelocity.y = (tempVelocity.y < MinVelocity.y ? MinVelocity.y : tempVelocity.y);
            tempVelocity.y = (tempVelocity.y > MaxVelocity.y ? MaxVelocity.y : tempVelocity.y);
            Velocity = tempVelocity;

            Position += Velocity;
            spriteInstance.ScreenPosition = new Rect(Position.x * GUIAtlas.AspectMod.x, Position.y * GUIAtlas.AspectMod.y,
            spriteInstance.TexturePosition.width * GUIAtlas.AspectMod.x, spriteInstance.TexturePosition.height * GUIAtlas.AspectMod.y);

            // Alpha uses the same add-then-multiply step. Alpha 1 with inherited −0.1 and
            // dampening 1 goes 0.9, 0.8 and so on until MinAlpha holds it.
            Alpha += InheritedAlpha;
            Alpha *= AlphaDampening;
            Alpha = (Alpha < MinAlpha ? MinAlpha : Alpha);
            Alpha = (Alpha > MaxAlpha ? MaxAlpha : Alpha);
            spriteInstance.Alpha = Alpha;

            Scale += InheritedScale;
            Scale *= ScaleDampening;
            Scale = (Scale < MinScale ? MinScale : Scale);
            Scale = (Scale > MaxScale ? MaxScale : Scale);
            spriteInstance.Scale = Scale;
        }
    }

    /// <summary>
    /// This keeps timeStarted, so the particle's age and remaining lifespan carry on. The sprite
    /// shows the restored values only after the next Update.
    /// </summary>
    public void Reset()
    {
        Position = InitialPosition;
        Alpha = InitialAlpha;
        Scale = InitialScale;
        Velocity = InitialVelocity;
    }
}
