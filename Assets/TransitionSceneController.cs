using UnityEngine;

/// <summary>
/// Runs in the "TransitionScene" scene and shows the motion comic, which loads the next level.
/// </summary>
public class TransitionSceneController : MonoBehaviour {

	private void Start () {
		CritterEscape.DisplayMenu("NONE");
		CritterEscape.DisplayMenu("MotionComic");
	}
}
