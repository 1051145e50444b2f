using UnityEngine;

/// <summary>
/// The store screen's camera (StoreCam) and its balance text; AutoCtrl enables the camera to show
/// the store.
/// </summary>
public class StoreUI : MonoBehaviour
{
	public static Camera cam;
	public SpriteText st;
	
	void Awake()
	{
		camera.enabled = false;
		
		// The MainMenu scene is rebuilt on every return, but AutoCtrl keeps the first StoreCam
		// and destroys the new one, so the first camera stays the store's.
		if(cam == null)
		{
			cam = camera;
		}
	}
}
