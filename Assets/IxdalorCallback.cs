using UnityEngine;

/// <summary>
/// Receives the native replies (in the editor, from dummydataForIDEEditor) and hands each to its
/// object in IxdalorCallbackManager. It keeps no state, so a new instance per reply is fine. The
/// libraries that expect UTF-8 text convert it themselves; only the currency name, which has no
/// library, is converted here.
/// </summary>
public class IxdalorCallback
{
	public IxdalorCallback() {}

	public void LogoutComp(string s)	{	IxdalorCallbackManager.logoutLib.GetonSuccess(s);	}
	public void OnGetEntriesCompleteSuccess(string s)	{	IxdalorCallbackManager.getetrLib.GetonSuccess(s);	}
	public void OnUpdateEntriesCompleteSuccess(string s)	{	IxdalorCallbackManager.upetrLib.GetonSuccess(s);	}
	public void OnDeleteEntriesCompleteSuccess(string s)	{	IxdalorCallbackManager.deletrLib.GetonSuccess(s);	}
	public void OnGetUserCompleteSuccess(string s)	{	IxdalorCallbackManager.usrLib.GetonSuccess(s);	}
	public void OnGetUsersCompleteSuccess(string s)	{	IxdalorCallbackManager.usrsLib.GetonSuccess(s);	}
	public void OnCheckBlacklistCompleteSuccess(string s)	{	IxdalorCallbackManager.blLib.GetonSuccess(s);	}
	public void OnCheckProfanityCompleteSuccess(string s)	{	IxdalorCallbackManager.prLib.GetonSuccess(s);	}
	public void OnDialogComplete(string s)	{	IxdalorCallbackManager.dlgdisLib.GetonSuccess();	}
	public void OnFriendPickerCompletePicked(string s)	{	IxdalorCallbackManager.fripickLib.GetonPicked(s);	}
	public void OnFriendPickerCompleteDismiss(string s)	{	IxdalorCallbackManager.fripickLib.GetonDismiss(s);	}
	public void AuthorizeTokenSuccess(string s)	{	IxdalorCallbackManager.authLib.GetonSuccess(s);	}
	public void GetItemCompleteSuccess(string s)	{	IxdalorCallbackManager.bnkinvLib.GetonSuccess(s);	}
	public void TransactionWithDialogCompleteSuccess(string s)	{	IxdalorCallbackManager.bnktrncmpLib.GetonSuccess(s);	}
	public void TransactionCompleteSuccess(string s)	{	IxdalorCallbackManager.bnktrnLib.GetonSuccess(s);	}

	/// <summary>
	/// The balance button lib's delegates are IxdalorBalanceControl.BalanceOnSuccess/BalanceOnError
	/// where the widget shows the balance.
	/// </summary>
	public void JPOnGetBalanceCompleteSuccess(string s)	{	IxdalorCallbackManager.balancebtnLib.GetonSuccess(s);	}

	/// <summary>
	/// The virtual currency's name, shown by IxdalorBalanceControl.iOSBalanceButton.
	/// </summary>
	public void GetvcNameStr(string s)	{	IxdalorBalanceControl.currencyName = IxdalorDispatcher.UTF8ToUnicode(s);	}

	/// <summary>
	/// The lib takes the code as an int. A numeric reply is passed on; any other code (the editor
	/// sends "amkt") has no int form, so it is only logged and the delegate does not run.
	/// </summary>
	public void GetMarketCode(string s)
	{
		int code;
		if (int.TryParse(s, out code))
			IxdalorCallbackManager.marketLib.GetMarketCode(code);
		else
			Debug.Log("IxdalorCallback; market code is not a number: " + s);
	}

	public void OnTextDataGetEntriesCompleteSuccess(string s)	{	IxdalorCallbackManager.textgetLib.GetonSuccess(s);	}
	public void OnTextDataCreateEntriesCompleteSuccess(string s)	{	IxdalorCallbackManager.textcreateLib.GetonSuccess(s);	}
	public void OnTextDataUpdateEntriesCompleteSuccess(string s)	{	IxdalorCallbackManager.textupdateLib.GetonSuccess();	}
}
