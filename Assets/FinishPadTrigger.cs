/*
 * Ends a level when an object carrying a CEPlayer enters this trigger. The shared player is pushed
 * forward first. Level 108 then mutes the theme and starts the outro cutscene for the current
 * language, chapter 0 goes through the prologue step, and any other level completes normally.
 */
using UnityEngine;

public class FinishPadTrigger : MonoBehaviour
{
	private void OnTriggerEnter (Collider obj)
    {
        if (obj.gameObject.GetComponent<CEPlayer>() != null)
        {
            CritterEscape.Player.gameObject.AddComponent<MoveObjectForward>();
            if(CritterEscape.CurrentLevel == 108)
            {
                CritterEscape.Game.ActiveTheme.volume = 0;
                CritterEscape.LoadCutScene("CritterEscape_Outro_"+CritterEscape.CurrentLanguage+".mp4");
                return;
            }
            // The training chapter moves on through its own stages.
            if(CritterEscape.CurrentChapter == 0)
            {
                CritterEscape.PrologueLevelCompleted();
                return;
            }
            CritterEscape.LevelCompleted();
        }
    }
}
