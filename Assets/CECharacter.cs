using UnityEngine;

/// <summary>
/// A character that traps can kill: melted by ooze pits, sliced by laser grids.
/// </summary>
public class CECharacter : MonoBehaviour
{
	[HideInInspector]
	public Transform CachedTransform;
	[HideInInspector]
	public Collider CachedCollider;
	[HideInInspector]
	public bool HasDied;
	
	void Awake()
	{
		CachedTransform = transform;
		CachedCollider = collider;
	}
	
	public void Melt()
	{
		HasDied = true;
	}
	
	public void Slice()
	{
		HasDied = true;
	}
}
