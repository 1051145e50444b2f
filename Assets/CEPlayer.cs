using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The player's critter: walks with its CharacterController to the destination it is given and,
/// in the PathDrawing scheme, along the drawn route node by node. Being melted or sliced fails the
/// level.
/// </summary>
public class CEPlayer : CECharacter
{
	public float WalkSpeed = 8f;
	/// <summary>
	/// A squared distance (3 units), since it is compared with a sqrMagnitude.
	/// </summary>
	public float AttackRange = 9f;
	[HideInInspector]
	public bool MightyMuckActive;
	/// <summary>
	/// Rampage: the player can strike what it reaches until HulkStop.
	/// </summary>
	[HideInInspector]
	public bool HulkMode;
	/// <summary>
	/// The Welk uniform: trap doors do not open for the player.
	/// </summary>
	[HideInInspector]
	public bool DisguiseMode;
	[HideInInspector]
	public int CurrentLinePathIndex;
	[HideInInspector]
	public bool OnLastNode;
	CharacterController Controller;
	Vector3 Destination;
	
	void Start()
	{
		Controller = GetComponent<CharacterController>();
		Destination = CachedTransform.position;
	}
	
	void Update()
	{
		// Off the finish pad MoveObjectForward drives the player.
		if(HasDied || GetComponent<MoveObjectForward>() != null)
		{
			return;
		}
		
		if(CritterEscape.ControlScheme == CritterEscape.ControlSchemes.PathDrawing && CritterEscape.ActiveLineDrawer != null && !CritterEscape.ActiveLineDrawer.isDrawing)
		{
			FollowLine();
		}
		
		// Walks on the ground plane, facing where it goes.
		Vector3 target = new Vector3(Destination.x, CachedTransform.position.y, Destination.z);
		Vector3 motion = Vector3.MoveTowards(CachedTransform.position, target, WalkSpeed * Time.deltaTime) - CachedTransform.position;
		
		if(motion != Vector3.zero)
		{
			Controller.Move(motion);
			CachedTransform.rotation = Quaternion.LookRotation(motion);
		}
	}
	
	/// <summary>
	/// Heads for the current node of the drawn route and, once there, for the next one; the last
	/// node sets OnLastNode.
	/// </summary>
	void FollowLine()
	{
		List<Vector3> path = CritterEscape.ActiveLineDrawer.Path;
		
		if(OnLastNode || CurrentLinePathIndex >= path.Count)
		{
			return;
		}
		
		Vector3 toNode = path[CurrentLinePathIndex] - CachedTransform.position;
		toNode.y = 0;
		
		if(toNode.sqrMagnitude < 0.01f)
		{
			if(CurrentLinePathIndex == path.Count - 1)
			{
				OnLastNode = true;
				return;
			}
			
			CurrentLinePathIndex++;
		}
		
		SetDestination(path[CurrentLinePathIndex]);
	}
	
	public void SetDestination(Vector3 destination)
	{
		Destination = destination;
	}
	
	/// <summary>
	/// Sets the hat that is saved and checked by the traps; a music hat plays its theme, any other
	/// hat brings back the chapter's. SetTheme keeps Mighty Muck's theme while it is on.
	/// </summary>
	public void ActivateHat(string hat)
	{
		CritterEscape.ActiveHat = hat;
		
		switch(hat)
		{
			case "Clown" : CritterEscape.SetTheme(CritterEscape.sClownTheme); break;
			case "Cowboy" : CritterEscape.SetTheme(CritterEscape.sCowboyTheme); break;
			case "Fruit" : CritterEscape.SetTheme(CritterEscape.sFruitTheme); break;
			case "Headphones" : CritterEscape.SetTheme(CritterEscape.sHeadphonesTheme); break;
			case "Tophat" : CritterEscape.SetTheme(CritterEscape.sTophatTheme); break;
			case "Viking" : CritterEscape.SetTheme(CritterEscape.sVikingTheme); break;
			default : CritterEscape.SetThemeToBase(); break;
		}
	}
	
	/// <summary>
	/// A rampage blow: the player turns to what it strikes.
	/// </summary>
	public void HulkAttack(Transform target)
	{
		Vector3 direction = target.position - CachedTransform.position;
		direction.y = 0;
		
		if(direction != Vector3.zero)
		{
			CachedTransform.rotation = Quaternion.LookRotation(direction);
		}
	}
	
	public void HulkStop()
	{
		HulkMode = false;
	}
	
	public void SetMelted()
	{
		Melt();
		Defeated();
	}
	
	public void SetSliced()
	{
		Slice();
		Defeated();
	}
	
	/// <summary>
	/// The prologue (chapter 0) restarts its own scene; other levels fail, and the fade waits
	/// longer because HasDied is set.
	/// </summary>
	void Defeated()
	{
		if(CritterEscape.CurrentChapter == 0)
		{
			CritterEscape.ReloadPrologueLevel();
		}
		else
		{
			CritterEscape.LevelFailed();
		}
	}
}
