using UnityEngine;
using System.Collections;

/// <summary>
/// A TooltipId of 0 leaves this trigger inert, and it fires at most once.
/// </summary>
public class PrologueTooltipTriggerScript : MonoBehaviour {
	
	// The id of the tooltip
	public int TooltipId;
	
	// Keep track of whether the tool tip has been played yet
	private bool HasActivated;

	// Fires when trigger is entered
	void OnTriggerEnter(){

		// Check to see if we need to run yet
		if(!HasActivated && TooltipId != 0) {

            // Activate the tooltip
            StartCoroutine("ActivateTooltip");

        }

	}

    /// <summary>
    /// HasActivated is set before the one-second wait, so re-entering the trigger during the delay
    /// cannot start a second coroutine.
    /// </summary>
    IEnumerator ActivateTooltip() {
        // Mark as having activated the tutorial and launched
        HasActivated = true;

        // Ensure there isn't an active tool-tip showing
        PrologueHUD.DisableActiveTooltip();

        // Wait just a second to ensure that time of activation doesn't overlap TTP from previous condition
        yield return new WaitForSeconds(1);

        // Show the tooltip
        PrologueHUD.ActivateTooltip(TooltipId);
    }
}
