using UnityEngine;

/// <summary>
/// UIBtnWWW Opens the specified webpage when clicked.
/// </summary>
[ AddComponentMenu( "EZ GUI/Controls/Weblink Button" ) ]
public class UIBtnWWW : UIButton
{
	public string URL = null;

	#region Methods
	public override void OnInput( ref POINTER_INFO ptr )
	{
		// is this control deleted?
		if( deleted )
			return;

		// The base class receives input even when the button is hidden or disabled. Only opening
		// the link is skipped.
		base.OnInput( ref ptr );

		// hidden/disabled buttons skip the rest
		if( !m_controlIsEnabled || IsHidden() )
			return;

		// DoURL is invoked by name after delay seconds, so renaming the method silently stops the
		// link from opening.
		if( ptr.evt == whenToInvoke )
			Invoke( "DoURL", delay );
	}


	protected void DoURL()
	{
		// With no network reachable, the click does nothing and gives no feedback.
		if( Application.internetReachability != NetworkReachability.NotReachable )
			Application.OpenURL( URL );
	}
	#endregion


	#region iClonable
	// Copies the specified SpriteRoot to this SpriteRoot. Calls the Copy overload that takes copy flags
	// and passes ControlCopyFlags.All
	public override void Copy( SpriteRoot s ) { Copy( s, ControlCopyFlags.All ); }


	/// <summary>
	/// extended clone
	/// </summary>
	/// <param name="s">S.</param>
	/// <param name="flags">Flags.</param>
	public override void Copy( SpriteRoot s, ControlCopyFlags flags )
	{
		base.Copy( s, flags );

		// Base settings are copied from any SpriteRoot, but URL is copied only from another
		// UIBtnWWW.
		if( !( s is UIBtnWWW ) )
			return;

		UIBtnWWW btn = (UIBtnWWW)s;

		// copy settings?
		if( ( flags & ControlCopyFlags.Settings ) == ControlCopyFlags.Settings )
			URL = btn.URL;
	}
	#endregion


	//
	// Static Create Functions
	//
	public static new UIBtnWWW Create( string name, Vector3 pos )
	{
		UIBtnWWW btn = (UIBtnWWW)new GameObject( name ).AddComponent( typeof( UIBtnWWW ) );
		btn.transform.position = pos;

		return btn;
	}


	public static new UIBtnWWW Create( string name, Vector3 pos, Quaternion rotation )
	{
		UIBtnWWW btn = (UIBtnWWW)new GameObject( name ).AddComponent( typeof( UIBtnWWW ) );
		btn.transform.position = pos;
		btn.transform.rotation = rotation;

		return btn;
	}
}
