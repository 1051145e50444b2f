/*
 * Plays the cutscene named in CritterEscape.CutsceneToLoad, then sends the game on to the scene or
 * menu that matches it. Start saves a flag for the intro or the outro, waits two frames, plays the
 * movie, waits two more frames and then calls MovieFinishedPlaying. MovieFinishedPlaying picks the
 * next step from the same shared fields, and it checks the media-cutscene flag before either file
 * name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PreviewLabs;

public class CutsceneManager : MonoBehaviour {


	// Use this for initialization
	private IEnumerator Start () {
		Debug.Log("Loading Cutscene: " + CritterEscape.CutsceneToLoad);
		CritterEscape.DisplayMenu("NONE");
		
		if(!CritterEscape.IsMediaCutscene)
		{
			if(CritterEscape.CutsceneToLoad == "CritterEscape_Intro.mp4")
			{
				PreviewLabs.PlayerPrefs.SetInt("MC1", 1);
			}
			// The outro file name is built from CurrentLanguage, so this test and the one in
			// MovieFinishedPlaying only match the file for the current language.
			if(CritterEscape.CutsceneToLoad == "CritterEscape_Outro_"+CritterEscape.CurrentLanguage+".mp4")
			{
				PreviewLabs.PlayerPrefs.SetInt("MC12", 1);
			}		
		}
		
		yield return null;
		yield return null;
		
		iPhoneUtils.PlayMovie(CritterEscape.CutsceneToLoad, Color.black, iPhoneMovieControlMode.Hidden, iPhoneMovieScalingMode.AspectFill);			
		yield return null;
		yield return null;

		MovieFinishedPlaying();
	}
	
	private IEnumerator PlayMovieTexture() {
		yield return null;		
	}
	
	
	public void MovieFinishedPlaying()
	{
		Debug.Log("Movie Finished Playing");
		
		if(CritterEscape.IsMediaCutscene)
		{
			CritterEscape.IsMediaCutscene = false;
			CritterEscape.DefaultMenu = "MediaMenu";
			Application.LoadLevel("MainMenu");
		}
		else if(CritterEscape.CutsceneToLoad == "CritterEscape_Intro.mp4")
		{
			HelpScreen.IsFirstPlay = false;
			CritterEscape.CurrentChapter = 0;
			CritterEscape.ReturnToChapterSelect();
		}
		else if(CritterEscape.CutsceneToLoad == "CritterEscape_Outro_"+CritterEscape.CurrentLanguage+".mp4")
		{
			Debug.Log("Calling Level Completed for: CritterEscape_Outro.mp4");
			CritterEscape.LevelFadeAlpha = 1;
			CritterEscape.LevelCompleted();
		}
		else
		{
			Debug.Log("Defaulting to start menu.");
			CritterEscape.ReturnToStartMenu();
		}
	}
}
