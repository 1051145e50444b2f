using UnityEngine;

/// <summary>
/// UIActionBtn Extends UIButton to be used in EZ's UI action system.
/// </summary>
[ AddComponentMenu( "EZ GUI/Controls/Action Button" ) ]
public class UIActionBtn : UIButton
{
	#region Methods
	public override void OnInput( ref POINTER_INFO ptr )
	{
		// if we're deleted, leave
		if( deleted )
			return;

		// hidden/disabled buttons dont get this treatment
		if( !m_controlIsEnabled || IsHidden() )
		{
			// Hidden or disabled buttons pass input straight to the base class and leave RayActive
			// unchanged.
			base.OnInput( ref ptr );
			return;
		}

		// Repeat buttons limit rays to the active control only while pressed. Other buttons set
		// Momentary only on the invoking event.
		if( repeat )
			UIManager.instance.RayActive = controlState == CONTROL_STATE.ACTIVE ? UIManager.RAY_ACTIVE_STATE.ActiveOnly : UIManager.RAY_ACTIVE_STATE.None;
		else if( ptr.evt == whenToInvoke )
			UIManager.instance.RayActive = UIManager.RAY_ACTIVE_STATE.Momentary;

		base.OnInput( ref ptr );
	}

	//
	// Static Create Functions
	//
	public static new UIActionBtn Create( string name, Vector3 pos )
	{
		// The cast holds because the component added is always a UIActionBtn.
		UIActionBtn btn = (UIActionBtn)new GameObject( name ).AddComponent( typeof( UIActionBtn ) );
		btn.transform.position = pos;

		return btn;
	}


	public static new UIActionBtn Create( string name, Vector3 pos, Quaternion rotation )
	{
		UIActionBtn btn = (UIActionBtn)new GameObject( name ).AddComponent( typeof( UIActionBtn ) );
		btn.transform.position = pos;
		btn.transform.rotation = rotation;

		return btn;
	}
	#endregion
}
