using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Starts the GUI tweens on sprites and holds the pump that moves them on every frame.
/// </summary>
public static class SelrolinGUIInterpolation
{
	public enum ModTypes { ALPHA, SCALE, POSITION }
	
	public enum InterpolationTypes { EASEIN, EASEOUT, EASEINOUT, THUMP, SHORTTHUMP, ELASTIC, BOUNCE }
	
	private static int nextID = 0;
	private static UpdatePump pump = null;
	
	/// <summary>
	/// Made on first use, on an object kept across scene loads, so tweens keep running through
	/// menu and level changes.
	/// </summary>
	public static UpdatePump Pump
	{
		get
		{
			if (pump == null)
			{
				GameObject pumpObject = new GameObject("SelrolinGUIInterpolationPump");
				UnityEngine.Object.DontDestroyOnLoad(pumpObject);
				pump = pumpObject.AddComponent<UpdatePump>();
			}
			return pump;
		}
	}
	
	/// <summary>
	/// Creates the tween of the given kind; it registers itself with the pump and applies the start
	/// value at once. The eases and any other kind use the base tween.
	/// </summary>
	public static SelrolinGUIInterpolationInstance InterpolateGUI(Sprite theSprite, ModTypes theModType, InterpolationTypes theInterpType, Vector3 theStart, Vector3 theEnd, float theDuration)
	{
		int id = nextID++;
		switch (theInterpType)
		{
			case InterpolationTypes.THUMP:
				return new SelrolinGUIInterpolationThump(id, theSprite, theModType, theStart, theEnd, theDuration);
			case InterpolationTypes.SHORTTHUMP:
				return new SelrolinGUIInterpolationShortThump(id, theSprite, theModType, theStart, theEnd, theDuration);
			case InterpolationTypes.ELASTIC:
				return new SelrolinGUIInterpolationElastic(id, theSprite, theModType, theStart, theEnd, theDuration);
			case InterpolationTypes.BOUNCE:
				return new SelrolinGUIInterpolationBounce(id, theSprite, theModType, theStart, theEnd, theDuration);
			default:
				return new SelrolinGUIInterpolationInstance(id, theSprite, theModType, theInterpType, theStart, theEnd, theDuration);
		}
	}
	
	/// <summary>
	/// Calls the registered actions once a frame. Update also runs while Time.timeScale is 0, and
	/// the tweens measure real time, so they keep moving under a paused game.
	/// </summary>
	public class UpdatePump : MonoBehaviour
	{
		private Dictionary<UpdateType, List<Action>> actions = new Dictionary<UpdateType, List<Action>>();
		
		public void Register(Action action, UpdateType type)
		{
			if (!actions.ContainsKey(type))
			{
				actions.Add(type, new List<Action>());
			}
			actions[type].Add(action);
		}
		
		public void UnRegister(Action action, UpdateType type)
		{
			if (actions.ContainsKey(type))
			{
				actions[type].Remove(action);
			}
		}
		
		void Update()
		{
			Tick(UpdateType.Update);
		}
		
		/// <summary>
		/// Runs over a copy, so actions may register or unregister while it runs. An action
		/// unregistered during the pass is skipped; one registered during it starts next frame.
		/// </summary>
		private void Tick(UpdateType type)
		{
			if (!actions.ContainsKey(type))
			{
				return;
			}
			List<Action> registered = actions[type];
			foreach (Action action in registered.ToArray())
			{
				if (registered.Contains(action))
				{
					action();
				}
			}
		}
	}
}
