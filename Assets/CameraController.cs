using UnityEngine;

/// <summary>
/// The level camera: keeps its scene offset to its target (the player unless SetTarget names
/// another) and closes in at DynamicCameraSpeed per second of game time.
/// </summary>
public class CameraController : MonoBehaviour
{
	/// <summary>
	/// Set while a route is drawn; the camera then follows the route's end.
	/// </summary>
	public bool IsDrawMode;
	public float DynamicCameraSpeed = 2f;
	Transform Target;
	Transform CachedTransform;
	Vector3 Offset;
	bool HasOffset;
	
	void Awake()
	{
		CritterEscape.CameraController = this;
		CachedTransform = transform;
	}
	
	public void SetTarget(Transform target)
	{
		Target = target;
	}
	
	void LateUpdate()
	{
		Transform target = Target;
		
		if(target == null && CritterEscape.Player != null)
		{
			target = CritterEscape.Player.CachedTransform;
		}
		
		if(target == null)
		{
			return;
		}
		
		// The offset is taken from the first target, so the scene's framing is kept.
		if(!HasOffset)
		{
			Offset = CachedTransform.position - target.position;
			HasOffset = true;
		}
		
		CachedTransform.position += (target.position + Offset - CachedTransform.position) * Mathf.Clamp01(DynamicCameraSpeed * Time.deltaTime);
	}
}
