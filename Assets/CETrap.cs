using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base of the traps: OnInitialized on Start, OnEnterFrame every frame, OnTriggerCharacter when a
/// character touches the trap while it is active, and OnActivate when a switch or another trap
/// calls Activate.
/// </summary>
public class CETrap : MonoBehaviour
{
	public bool AffectsPlayer = true;
	public bool AffectsEnemies = true;
	public AudioClip sActivate;
	[HideInInspector]
	public bool IsActive;
	[HideInInspector]
	public Transform CachedTransform;
	/// <summary>
	/// Colliders a subclass keeps for later, such as those on a closed trap door.
	/// </summary>
	[HideInInspector]
	public List<Collider> ResidingColliders = new List<Collider>();
	
	void Awake()
	{
		CachedTransform = transform;
	}
	
	void Start()
	{
		OnInitialized();
	}
	
	void Update()
	{
		OnEnterFrame();
	}
	
	void OnTriggerEnter(Collider col)
	{
		// A trap that is off harms nobody.
		if(IsActive)
		{
			OnTriggerCharacter(col);
		}
	}
	
	public void Activate(GameObject source)
	{
		OnActivate(source);
	}
	
	public virtual void OnInitialized()
	{
	}
	
	public virtual void OnEnterFrame()
	{
	}
	
	public virtual void OnTriggerCharacter(Collider obj)
	{
	}
	
	public virtual void OnActivate(GameObject source)
	{
	}
}
