/*
 * Runs an ooze pit that opens shortly after a player first touches it and later closes again.
 * While the pit is closed, touching colliders are stored in ResidingColliders, and a player who is
 * not in disguise starts TurnOn, which animates the texture, sets IsOpen and finally calls
 * TurnOff. Once the pit is open, OnEnterFrame replays the stored colliders so anything already on
 * it melts. Melted victims are added to Victims, which TractorLoop pulls toward the pit center.
 * OpenPitTexture and ClosePitTexture cancel each other through IsOpening and IsClosing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Trap_TrapDoor : CETrap
{
	public GameObject AnimatedAsset;
	public ParticleEmitter Bubbles;
	public bool IsOpen;
	public bool IsOpening;
	public bool IsClosing;
	/// <summary>
	/// Keeps a second TurnOn from starting while one is pending; TurnOff clears it.
	/// </summary>
	bool IsTurningOn;
	List<Transform> Victims;

	IEnumerator TurnOn()
	{
		// Timeline from the first touch: bubbles and texture start at 0.7 s, the pit is deadly
		// from 1.2 s and closes at 5.7 s.
		yield return new WaitForSeconds(0.7f);
		Bubbles.emit = true;
		StartCoroutine("OpenPitTexture");

		if (sActivate != null && CritterEscape.GameplayActive)
		{
			CritterEscape.PlaySound(sActivate, CachedTransform.position, 4f);
		}

		yield return new WaitForSeconds(0.5f);
		IsOpen = true;
		yield return new WaitForSeconds(4.5f);
		TurnOff();
	}

	public override void OnEnterFrame()
	{
		if (IsOpen && ResidingColliders.Count > 0)
		{
			foreach (Collider col in ResidingColliders)
			{
				OnTriggerCharacter(col);
			}

			// The list is cleared after one replay so stored colliders are not handled again every
			// frame.
			ResidingColliders.Clear();
		}
	}

	void TurnOff()
	{
		IsTurningOn = false;
		Bubbles.emit = false;
		StartCoroutine("ClosePitTexture");
		IsOpen = false;
	}

	public override void OnTriggerCharacter(Collider obj)
	{
		base.OnTriggerCharacter(obj);

		if (obj == null)
		{
			return;
		}

		if (obj.gameObject == null)
		{
			return;
		}

		if (!CritterEscape.LastBonusCrystalCollected)
		{
			if (IsOpen)
			{
				CEPlayer player = obj.gameObject.GetComponent<CEPlayer>();

				if (AffectsPlayer && player != null)
				{
					// A dead player, active MightyMuck or the Hazmat hat keeps the player from
					// melting.
					if (!player.HasDied && !player.MightyMuckActive && CritterEscape.ActiveHat != "Hazmat")
					{
						if (player.HulkMode)
						{
							player.HulkStop();
						}

						CritterEscape.TrackEvent("Total Times Defeated", true);
						CritterEscape.TrackEvent("Total Times Defeated by Ooze Pits", true);
						CritterEscape.CheckForCrystalAchievement("KOdByOozePit", ++CritterEscape.KOdByOozePit);
						CritterEscape.CheckForCrystalAchievement("KOdByTraps", ++CritterEscape.KOdByTraps);
						player.SetMelted();
						DrawIn(player.CachedTransform);
					}
				}
				else if (AffectsEnemies && player == null)
				{
					CECharacter theObj = obj.GetComponent<CECharacter>();

					if (theObj != null)
					{
						if (obj.GetComponent<NPC_RescuedCritter>() != null)
						{
							if (CritterEscape.Player != null)
							{
								if (!CritterEscape.Player.MightyMuckActive && CritterEscape.ActiveHat != "Hazmat")
								{
									CritterEscape.TrackEvent("Total Caged Critters Defeated", true);
									CritterEscape.TrackEvent("Total Caged Critters Defeated by Ooze Pits", true);
									CritterEscape.CheckForCrystalAchievement("CrittersSacrificed", ++CritterEscape.CrittersSacrificed);

									// The sacrifice is counted even for a critter that has already
									// died, but only a living one is melted and pulled in.
									if (!theObj.HasDied)
									{
										Debug.Log("Die Rescue Critter!!!");
										theObj.Melt();
										DrawIn(theObj.CachedTransform);
									}

								}
							}
						}
						else
						{
							CritterEscape.TrackEvent("Total Enemies Defeated", true);
							CritterEscape.TrackEvent("Total Enemies Defeated by Ooze Pits", true);
							CritterEscape.CheckForCrystalAchievement("KOdEnemiesWithTraps", ++CritterEscape.KOdEnemiesWithTraps);

							if (!theObj.HasDied)
							{
								theObj.Melt();
								DrawIn(theObj.CachedTransform);
							}
						}
					}
				}
			}
			else
			{
				// While closed, the collider is remembered so it can be handled when the pit
				// opens.
				if (!ResidingColliders.Contains(obj))
				{
					ResidingColliders.Add(obj);
				}

				CEPlayer player = obj.gameObject.GetComponent<CEPlayer>();

				if (player != null)
				{
					if (!player.DisguiseMode && !IsTurningOn)
					{
						// Only the first touch starts the timer; later touches wait for the pit.
						IsTurningOn = true;
						StartCoroutine(TurnOn());
					}
				}
			}
		}
	}

	public override void OnInitialized()
	{
		base.OnInitialized();

		AnimatedAsset.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0));

		Bubbles.emit = false;
		IsActive = true;
		Victims = new List<Transform>();
		// Runs for the trap's lifetime, polling every 0.3 s while Victims is empty and moving
		// victims every fixed update otherwise.
		StartCoroutine("TractorLoop");
	}

	IEnumerator TractorLoop()
	{
		while (true)
		{
			if (Victims.Count > 0)
			{
				TractorObjects();
				yield return new WaitForFixedUpdate();
			}
			else
			{
				yield return new WaitForSeconds(0.3f);
			}
		}
	}

	void DrawIn( Transform theVictim)
	{
		if (!Victims.Contains(theVictim))
		{
			Victims.Add(theVictim);
		}
	}

	void TractorObjects()
	{
		foreach (Transform t in Victims)
		{
			if (t != null)
			{
				TractorObject(t);
			}
		}
	}

	void TractorObject(Transform t)
	{
		// Zeroing y keeps the pull horizontal; at 4 units per second, a victim 2 units away
		// arrives in about half a second.
		Vector3 targetDirection = (CachedTransform.position - t.position).normalized;
		targetDirection.y = 0;
		t.position += targetDirection * Time.deltaTime * 4f;
	}
	
	IEnumerator OpenPitTexture()
	{
		if (IsClosing)
		{
			// Stopping the closing animation first keeps the two coroutines from writing the same
			// offset.
			StopCoroutine("ClosePitTexture");
			IsClosing = false;
		}


		IsOpening = true;
	    while (IsOpening)
	    {
			// The offset drops 0.05 per frame, so it reaches -0.5 from 0 in about ten frames, and
			// is then pinned exactly at -0.5.
			float theOffsetY = AnimatedAsset.renderer.material.GetTextureOffset("_MainTex").y;
			if (theOffsetY > -0.5f)
			{
				AnimatedAsset.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, theOffsetY - 0.05f));
				yield return null;
			}
			else
			{
				IsOpening = false;
				AnimatedAsset.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, -0.5f));
			}
	    }
	}

	IEnumerator ClosePitTexture()
	{
		if (IsOpening)
		{
			StopCoroutine("OpenPitTexture");
			IsOpening = false;
		}
		
		
		IsClosing = true;
		while (IsClosing)
		{
			float theOffsetY = AnimatedAsset.renderer.material.GetTextureOffset("_MainTex").y;
			// The offset climbs 0.05 per frame back to 0, about ten frames from fully open.
			if (theOffsetY < 0f)
			{
				AnimatedAsset.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, theOffsetY + 0.05f));
				yield return null;
			}
			else
			{
				IsClosing = false;
				AnimatedAsset.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0f));
			}
		}
	}
}
