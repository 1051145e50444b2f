/*
 * Runs the screen shown between levels. It chooses a pre-level, post-bonus or post-level setup
 * from shared flags, checked in that order of priority, and plays the sounds and shows the menu
 * for that setup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InterLevelController : MonoBehaviour {

    public AudioClip ChallengeComplete;
    public AudioClip LevelComplete;
    public AudioClip NewItem;
    public AudioClip sRetry;
    public AudioClip sNext;
    public AudioClip sMain;
    
	// Use this for initialization
	private void Start () {
        CritterEscape.DisplayMenu("NONE");
		
		if(CritterEscape.IsPreLevel) {
			SetupPreLevelScene();	
		}
        else if (CritterEscape.IsBonus) {
            SetupPostBonusLevelScene();
        }
		else {
			SetupPostLevelScene();
		}
		
		// Both flags are cleared after use, so the next load of this scene falls back to the
		// post-level setup unless a caller sets them again.
		CritterEscape.IsPreLevel = false;
        CritterEscape.IsBonus = false;
        CritterEscape.InterLevelControl = this;
	}
	
	private void SetupPreLevelScene() {
		CritterEscape.PlaySound(NewItem, Vector3.zero);			
		CritterEscape.DisplayMenu("PreLevelMenu");
	}
	
	private void SetupPostLevelScene() {        
        if(CritterEscape.GotAchievement && CritterEscape.FoundHiddenItem) {
           // The coroutine is started by name, so this string must keep matching the method's
           // spelling. Its two-second wait lets the level-complete sound start first.
           StartCoroutine("PlayAchievmentSound");
        }
                
		CritterEscape.PlaySound(LevelComplete, Vector3.zero);
	    CritterEscape.DisplayMenu("PostLevelMenu");
	}

    private void SetupPostBonusLevelScene() {
        StartCoroutine("PlayAchievmentSound");

        CritterEscape.PlaySound(LevelComplete, Vector3.zero);
        CritterEscape.DisplayMenu("PostBonusMenu");
    }

    private IEnumerator PlayAchievmentSound() {
        yield return new WaitForSeconds(2);
        CritterEscape.PlaySound(ChallengeComplete, Vector3.zero);
    }
}
