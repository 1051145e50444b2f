using UnityEngine;
using System.Collections;

public class TargetDummyScript : MonoBehaviour {

    // Sounds (local handling to bypass droid's reference to master sound container)
    public AudioClip sWhack;

    // Cached object transform
    private Transform CachedTransform;

    // Keep track of activation (to help save time checking each frame)
    private bool IsReady;
    
    /// <summary>
    /// CachedTransform must be assigned before the first CheckForImpact call, because the check
    /// reads it.
    /// </summary>
    void Start () {
        
        // Default the display to be ready
        IsReady = true;
        
        // Get the object transform
        CachedTransform = transform;

        // Check for player impact
        CheckForImpact();
    }

    /// <summary>
    /// The distance is squared, so AttackRange acts as a squared range: a value of 4 reaches 2
    /// units. The next check is always scheduled, even when no player exists.
    /// </summary>
    void CheckForImpact(){
        
        // Ensure that the dummy is active and we have a player to utilize
        if(IsReady && CritterEscape.Player != null) {
            
            // Store the distance between the dummy and the player
            float TargetDistance = (CachedTransform.position - CritterEscape.Player.CachedTransform.position).sqrMagnitude;
                        
            // Check the player and distance to trigger an attack
            	if(CritterEscape.Player.HulkMode && TargetDistance <= CritterEscape.Player.AttackRange) {
                
                // Default the display to be not ready
                IsReady = false;
                
                // Play whack sound
                CritterEscape.PlaySound(sWhack, Vector3.zero);

                // Trigger impact
                CritterEscape.Player.HulkAttack(CachedTransform);
                
                // Play animation
                animation.Play("Take 001");
                
                // Begin timer to reset cooldown
                StartCoroutine("CooldownTimer");
                
            }
            
        }
        
        // Schedule the next impact check
        StartCoroutine("CheckForImpactLoop");
        
    }
    
    /// <summary>
    /// The dummy is polled every 0.35 s, so a hit can register up to that long late.
    /// </summary>
    IEnumerator CheckForImpactLoop() {
        yield return new WaitForSeconds(0.35f);
        
        // Check for player impact again
        CheckForImpact();
    }
    
    /// <summary>
    /// IsReady stays false for 1.6 s after a whack, which limits the dummy to one hit per cooldown.
    /// </summary>
    IEnumerator CooldownTimer() {
        yield return new WaitForSeconds(1.6f);
        
        IsReady = true;
    }
}
