/*
 * Runs a laser grid trap that toggles on and off when activated. OnActivate cancels any pending
 * TurnOn timer, then either switches the grid off or restarts the timer. TurnOn shows the lasers,
 * waits Duration seconds, passes activation to each conductor grid and switches itself off.
 * IsActive is the state that TurnOn, TurnOff, OnActivate and OnInitialized share. Contact with the
 * player, a rescued critter or an enemy is recorded for tracking and achievements before the
 * victim is sliced.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Trap_LaserGrid : CETrap
{
    public GameObject lasers;
    public bool ActivateOnStart;
    public float Duration;
    /// <summary>
    /// Grids passed to Activate when this grid's on-period ends, which lets grids chain.
    /// </summary>
    public List<Trap_LaserGrid> Conductors;
    /// <summary>
    /// Set by OnInitialized so that the first TurnOn shows the lasers even before gameplay is
    /// active; TurnOn clears it after one use.
    /// </summary>
    bool forceRender;

    IEnumerator TurnOn()
    {
        IsActive = true;
        if (CritterEscape.GameplayActive || forceRender)
        {
            forceRender = false;
            lasers.renderer.enabled = true;
        }

        if (sActivate != null && CritterEscape.GameplayActive)
        {
            CritterEscape.PlaySound(sActivate, CachedTransform.position, 4f);
        }

        yield return new WaitForSeconds(Duration);

        // Conductors fire and TurnOff runs only if the grid is still marked active after the wait.
        if (IsActive)
        {
            foreach (Trap_LaserGrid conductor in Conductors)
            {
                conductor.Activate(gameObject);
            }

            TurnOff();
        }
    }

    void TurnOff()
    {
        IsActive = false;
        lasers.renderer.enabled = false;
    }

    public override void OnTriggerCharacter(Collider obj)
    {
        base.OnTriggerCharacter(obj);

        if (obj == null)
        {
            return;
        }

        if (obj.gameObject == null)
        {
            return;
        }

        // Once the last bonus crystal is collected, nothing is harmed.
        if (!CritterEscape.LastBonusCrystalCollected)
        {
            CEPlayer player = obj.gameObject.GetComponent<CEPlayer>();

            if (AffectsPlayer && player != null)
            {
                // A dead player, active MightyMuck or the Kilowatt hat lets the player pass
                // unharmed.
                if (!player.HasDied && !player.MightyMuckActive && CritterEscape.ActiveHat != "Kilowatt")
                {
                    if (player.HulkMode)
                    {
                        player.HulkStop();
                    }

                    CritterEscape.TrackEvent("Total Times Defeated", true);
                    CritterEscape.TrackEvent("Total Times Defeated by Laser Grids", true);
                    // Counters are pre-incremented so each check sees the new total; for example,
                    // a third laser defeat passes 3.
                    CritterEscape.CheckForCrystalAchievement("KOdByLaserGrid", ++CritterEscape.KOdByLaserGrid);
                    CritterEscape.CheckForCrystalAchievement("KOdByTraps", ++CritterEscape.KOdByTraps);
                    player.SetSliced();
                }
            }
            else if (AffectsEnemies && player == null)
            {
                CECharacter theObj = obj.GetComponent<CECharacter>();

                if (theObj != null)
                {
                    // Rescued critters are sliced only when the player has neither MightyMuck nor
                    // the Kilowatt hat, and the loss counts as a sacrifice.
                    if (obj.GetComponent<NPC_RescuedCritter>() != null)
                    {
                        if (CritterEscape.Player != null)
                        {
                            if (!CritterEscape.Player.MightyMuckActive && CritterEscape.ActiveHat != "Kilowatt")
                            {
                                CritterEscape.TrackEvent("Total Caged Critters Defeated", true);
                                CritterEscape.TrackEvent("Total Caged Critters Defeated by Laser Grids", true);
                                CritterEscape.CheckForCrystalAchievement("CrittersSacrificed", ++CritterEscape.CrittersSacrificed);
                                theObj.Slice();
                            }
                        }
                    }
                    else
                    {
                        CritterEscape.TrackEvent("Total Enemies Defeated", true);
                        CritterEscape.TrackEvent("Total Enemies Defeated by Laser Grids", true);
                        CritterEscape.CheckForCrystalAchievement("KOdEnemiesWithTraps", ++CritterEscape.KOdEnemiesWithTraps);
                        theObj.Slice();
                    }
                }
            }
        }
    }

    public override void OnActivate(GameObject source)
    {
        base.OnActivate(source);
        // Cancelling by name first means a repeat activation never leaves two timers running. A
        // grid that is on is switched off without firing its conductors.
        StopCoroutine("TurnOn");

        if (IsActive)
        {
            TurnOff();
        }
        else
        {
            StartCoroutine("TurnOn");
        }
    }

    public override void OnInitialized()
    {
        base.OnInitialized();

        // Lasers start hidden unless the grid is already active.
        if (!IsActive)
        {
            lasers.renderer.enabled = false;
        }

        if (ActivateOnStart)
        {
            forceRender = true;
            Activate(gameObject);
        }
    }
}
