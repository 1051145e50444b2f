// Stand-in for the EZ GUI asset's members that the two copied EZ GUI control scripts (UIBtnWWW, UIActionBtn) and
// the store screen call, written here from those callers: a button hands its input to the control, which invokes
// on the chosen input event; SpriteText keeps its text.
using UnityEngine;

public class SpriteRoot : MonoBehaviour
{
	protected bool deleted;
	protected bool hidden;
	public bool IsHidden() { return hidden; }
	public virtual void Copy(SpriteRoot s) { }
}

public class AutoSpriteControlBase : SpriteRoot
{
	protected bool m_controlIsEnabled = true;
	public virtual void OnInput(ref POINTER_INFO ptr) { }
	public virtual void Copy(SpriteRoot s, ControlCopyFlags flags) { }
}

public class UIButton : AutoSpriteControlBase
{
	public enum CONTROL_STATE { NORMAL, ACTIVE }
	public bool repeat;
	public float delay;
	public POINTER_INFO.INPUT_EVENT whenToInvoke = POINTER_INFO.INPUT_EVENT.TAP;
	CONTROL_STATE state;
	public CONTROL_STATE controlState { get { return state; } }

	public override void OnInput(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS) state = CONTROL_STATE.ACTIVE;
		else if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE || ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) state = CONTROL_STATE.NORMAL;
	}
}

public struct POINTER_INFO
{
	public enum INPUT_EVENT { PRESS, RELEASE, TAP }
	public INPUT_EVENT evt;
}

[System.Flags]
public enum ControlCopyFlags { Settings = 1 << 6, All = ~0 }

public class UIManager : MonoBehaviour
{
	public enum RAY_ACTIVE_STATE { None, Momentary, ActiveOnly }
	static UIManager manager;
	public static UIManager instance { get { if (manager == null) manager = new GameObject("UIManager").AddComponent<UIManager>(); return manager; } }
	public RAY_ACTIVE_STATE RayActive { get; set; }
}

public class SpriteText : SpriteRoot
{
	public string Text { get; set; }
}
