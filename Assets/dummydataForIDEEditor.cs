using System.Runtime;
using UnityEngine;


//ide editor test
public class dummydataForIDEEditor : MonoBehaviour
{
	
	/// <summary>
	/// Editor-only replacements for the native service calls. Each one either loads a sample text
	/// asset from a Resources folder or uses a fixed string, then calls the matching IxdalorCallback
	/// handler directly, in the same frame. The keys argument is never read, so every call of a
	/// kind gets the same reply. This one sends the "dummydata" text to LogoutComp.
	/// </summary>
	public static void MobageaddLoginListener()
	{
		// The entry line is logged before the load so the console shows the call even when the
		// asset turns out to be missing.
		print ("Dummytext; at C# MobageaddLoginListener:");
		// The empty initial value is never passed on: either the load fails and the method
		// returns, or the assignment from the asset replaces it.
		string g_dummytext = string.Empty;

		// Resources.Load takes a path relative to a Resources folder, without the file extension,
		// and returns null when no asset of that type is found; casting null to TextAsset stays
		// null.
		TextAsset bindata = (TextAsset) Resources.Load ("dummydata", typeof(TextAsset ));
		// A missing asset ends the call with only a log line and no handler call, so code waiting
		// for the reply gets none.
		if (bindata == null) {
			print ("Dummytext; fail to load raw data:");
			return;
		}

		// TextAsset.text returns the whole asset as one string; it is handed on as is, with no
		// parsing or checking here.
		g_dummytext = bindata.text;

		print ("Dummytext; at C# MobageaddLoginListener:"+g_dummytext);
		// A new IxdalorCallback is made for every call. Nothing is kept between calls.
		IxdalorCallback logincall = new IxdalorCallback();
		logincall.LogoutComp (g_dummytext);		
	}

	public static void IxdalorSocialRequestDispatcherGetEntries (string keys)	//OK
	{
		print ("Dummytext; at C# IxdalorSocialRequestDispatcherGetEntries:");
		string g_dummytext = string.Empty;

		TextAsset bindata = (TextAsset) Resources.Load ("getEntries", typeof(TextAsset ));
		if (bindata == null) {
			print ("Dummytext; fail to load raw data:");
			return;
		}

		g_dummytext = bindata.text;
		
		print ("Dummytext; at C# IxdalorSocialRequestDispatcherGetEntries:"+g_dummytext);
		IxdalorCallback logincall = new IxdalorCallback();
		// Only the success handler is reached. No method in this class calls a handler with Error
		// in its name, so error branches of the callback code are not exercised in the editor.
		logincall.OnGetEntriesCompleteSuccess(g_dummytext);
	}


	public static void IxdalorSocialRequestDispatcherUpdateEntries (string keys)	//OK
	{
		print ("Dummytext; at C# IxdalorSocialRequestDispatcherUpdateEntries:");
		string g_dummytext = string.Empty;

		TextAsset bindata = (TextAsset) Resources.Load ("updateEntries", typeof(TextAsset ));
		if (bindata == null) {
			print ("Dummytext; fail to load raw data:");
			return;
		}

		g_dummytext = bindata.text;
		
		print ("Dummytext; at C# IxdalorSocialRequestDispatcherUpdateEntries:"+g_dummytext);
		IxdalorCallback logincall = new IxdalorCallback();
		logincall.OnUpdateEntriesCompleteSuccess(g_dummytext);
	}

	public static void IxdalorSocialRequestDispatcherDeleteEntries (string keys)	//OK
	{
		print ("Dummytext; at C# IxdalorSocialRequestDispatcherDeleteEntries:");
		string g_dummytext = string.Empty;

		TextAsset bindata = (TextAsset) Resources.Load ("deleteEntries", typeof(TextAsset ));
		if (bindata == null) {
			print ("Dummytext; fail to load raw data:");
			return;
		}

		g_dummytext = bindata.text;
		
		print ("Dummytext; at C# IxdalorSocialRequestDispatcherDeleteEntries:"+g_dummytext);
		IxdalorCallback logincall = new IxdalorCallback();
		logincall.OnDeleteEntriesCompleteSuccess(g_dummytext);
	}

	public static void IxdalorSocialRequestDispatcherGetCurrentUser (string keys)	//OK
	{
		print ("Dummytext; at C# IxdalorSocialRequestDispatcherGetCurrentUser:");
		string g_dummytext = string.Empty;

		TextAsset bindata = (TextAsset) Resources.Load ("getcurrent", typeof(TextAsset ));
		if (bindata == null) {
			print ("Dummytext; fail to load raw data:");
			return;
		}

		g_dummytext = bindata.text;
		
		print ("Dummytext; at C# IxdalorSocialRequestDispatcherGetCurrentUser:"+g_dummytext);
		IxdalorCallback logincall = new IxdalorCallback();
		// GetCurrentUser and GetUser load different assets (getcurrent and getUser) but both feed
		// OnGetUserCompleteSuccess, so both assets have to be in a form that handler can read.
		logincall.OnGetUserCompleteSuccess(g_dummytext);
	}

	public static void IxdalorSocialRequestDispatcherGetFriends (string keys)	//OK
	{
		print ("Dummytext; at C# IxdalorSocialRequestDispatcherGetFriends:");
		string g_dummytext = string.Empty;
		
		TextAsset bindata = (TextAsset) Resources.Load ("getFriends", typeof(TextAsset ));
		if (bindata == null) {
			print ("Dummytext; fail to load raw data:");
			return;
		}
		
		g_dummytext = bindata.text;
		
		print ("Dummytext; at C# IxdalorSocialRequestDispatcherGetFriends:"+g_dummytext);
		IxdalorCallback logincall = new IxdalorCallback();
		// GetFriends, GetFriendsWithGame and GetUsers all end in OnGetUsersCompleteSuccess; only
		// the asset name differs between them.
		logincall.OnGetUsersCompleteSuccess(g_dummytext);
	}

	public static void IxdalorSocialRequestDispatcherGetFriendsWithGame (string keys)	//OK
	{
		print ("Dummytext; at C# IxdalorSocialRequestDispatcherGetFriendsWithGame:");
		string g_dummytext = string.Empty;
		
		TextAsset bindata = (TextAsset) Resources.Load ("getFriendsWithGame", typeof(TextAsset ));
		if (bindata == null) {
			print ("Dummytext; fail to load raw data:");
			return;
		}
		
		g_dummytext = bindata.text;
		
		print ("Dummytext; at C# IxdalorSocialRequestDispatcherGetFriendsWithGame:"+g_dummytext);
		IxdalorCallback logincall = new IxdalorCallback();
		logincall.OnGetUsersCompleteSuccess(g_dummytext);
	}

	public static void IxdalorSocialRequestDispatcherGetUser (string keys)			//OK
	{
		print ("Dummytext; at C# IxdalorSocialRequestDispatcherGetUser:");
		string g_dummytext = string.Empty;
		
		TextAsset bindata = (TextAsset) Resources.Load ("getUser", typeof(TextAsset ));
		if (bindata == null) {
			print ("Dummytext; fail to load raw data:");
			return;
		}
		
		g_dummytext = bindata.text;
		
		print ("Dummytext; at C# IxdalorSocialRequestDispatcherGetUser:"+g_dummytext);
		IxdalorCallback logincall = new IxdalorCallback();
		logincall.OnGetUserCompleteSuccess(g_dummytext);
	}

	public static void IxdalorSocialRequestDispatcherGetUsers (string keys)				//OK
	{
		print ("Dummytext; at C# IxdalorSocialRequestDispatcherGetUsers:");
		string g_dummytext = string.Empty;
		
		TextAsset bindata = (TextAsset) Resources.Load ("getUsers", typeof(TextAsset ));
		if (bindata == null) {
			print ("Dummytext; fail to load raw data:");
			return;
		}
		
		g_dummytext = bindata.text;
		
		print ("Dummytext; at C# IxdalorSocialRequestDispatcherGetUsers:"+g_dummytext);
		IxdalorCallback logincall = new IxdalorCallback();
		logincall.OnGetUsersCompleteSuccess(g_dummytext);
	}

	public static void IxdalorSocialRequestDispatcherCheckBlackList (string keys)		//OK
	{
		print ("Dummytext; at C# IxdalorSocialRequestDispatcherCheckBlackList:");
		string g_dummytext = string.Empty;
		
		TextAsset bindata = (TextAsset) Resources.Load ("checkBlacklist", typeof(TextAsset ));
		if (bindata == null) {
			print ("Dummytext; fail to load raw data:");
			return;
		}
		
		g_dummytext = bindata.text;
		
		print ("Dummytext; at C# IxdalorSocialRequestDispatcherCheckBlackList:"+g_dummytext);
		IxdalorCallback logincall = new IxdalorCallback();
		logincall.OnCheckBlacklistCompleteSuccess(g_dummytext);
	}

	public static void IxdalorSocialRequestDispatchercheckProfanity (string keys)		//OK
	{
		print ("Dummytext; at C# IxdalorSocialRequestDispatchercheckProfanity:");
		string g_dummytext = string.Empty;
		
		TextAsset bindata = (TextAsset) Resources.Load ("checkProfanity", typeof(TextAsset ));
		if (bindata == null) {
			print ("Dummytext; fail to load raw data:");
			return;
		}
		
		g_dummytext = bindata.text;
		
		print ("Dummytext; at C# IxdalorSocialRequestDispatchercheckProfanity:"+g_dummytext);
		IxdalorCallback logincall = new IxdalorCallback();
		logincall.OnCheckProfanityCompleteSuccess(g_dummytext);
	}

	public static void IxdalorSocialRequestDispatcheropenUserProfile (string keys)	//OK
	{
		print ("Dummytext; at C# IxdalorSocialRequestDispatcheropenUserProfile:");
		string g_dummytext = string.Empty;
		
		// No asset is loaded, so this path cannot hit the load-failure return; OnDialogComplete
		// gets the empty string set just above.
		IxdalorCallback logincall = new IxdalorCallback();
		logincall.OnDialogComplete (g_dummytext);
	}

	public static void IxdalorSocialRequestDispatcheropenFriendPicker (string keys)	//OK
	{
		print ("Dummytext; at C# IxdalorSocialRequestDispatcheropenFriendPicker:");
		string g_dummytext	 = string.Empty;
		TextAsset bindata	 = (TextAsset) Resources.Load ("friendspick", typeof(TextAsset ));
		
		if (bindata == null) 
		{
			print ("Dummytext; fail to load raw data:");
			return;
		}
		
		g_dummytext = bindata.text;
		
		print ("Dummytext; at C# IxdalorSocialRequestDispatcheropenFriendPicker:"+g_dummytext);
		IxdalorCallback logincall = new IxdalorCallback();
		// The pick result is delivered first and the dismiss second, both synchronously, so the
		// pick handler returns before the dismiss handler is called.
		logincall.OnFriendPickerCompletePicked(g_dummytext);
		// Dismiss receives string.Empty rather than the friendspick text.
		logincall.OnFriendPickerCompleteDismiss(string.Empty);
	}

	public static void IxdalorSocialRequestDispatchershowBankUI ()			//OK
	{
		print ("Dummytext; at C# IxdalorSocialRequestDispatchershowBankUI:");
		string g_dummytext = string.Empty;
		
		// As in openUserProfile, no asset is read and OnDialogComplete gets an empty string.
		IxdalorCallback logincall = new IxdalorCallback();
		logincall.OnDialogComplete (g_dummytext);
	}

	public static void IxdalorSocialRequestDispatcheropenshowBalanceDialog ()	//OK
	{
		print ("Dummytext; at C# IxdalorSocialRequestDispatcheropenshowBalanceDialog:");
		string g_dummytext = string.Empty;
		
		// The same empty-string OnDialogComplete path as showBankUI.
		IxdalorCallback logincall = new IxdalorCallback();
		logincall.OnDialogComplete (g_dummytext);
	}

	public static void IxdalorSocialRequestDispatcherlaunchPortalApp ()		//OK
	{
		print ("Dummytext; at C# IxdalorSocialRequestDispatcherlaunchPortalApp:");
		string g_dummytext = string.Empty;
		
		// The same empty-string OnDialogComplete path as the dialog methods above.
		IxdalorCallback logincall = new IxdalorCallback();
		logincall.OnDialogComplete (g_dummytext);
	}

	public static void IxdalorSocialRequestDispatcherAuth (string keys)
	{
		print ("Dummytext; at C# IxdalorSocialRequestDispatcherAuth:");
		string g_dummytext = string.Empty;

		// Auth reuses the dummydata asset that MobageaddLoginListener loads, so both replies carry
		// identical text.
		TextAsset bindata = (TextAsset) Resources.Load ("dummydata", typeof(TextAsset ));
		if (bindata == null) {
			print ("Dummytext; fail to load raw data:");
			return;
		}

		g_dummytext = bindata.text;
		
		print ("Dummytext; at C# IxdalorSocialRequestDispatcherAuth:"+g_dummytext);
		IxdalorCallback logincall = new IxdalorCallback();
		logincall.AuthorizeTokenSuccess (g_dummytext);
	}

	public static void IxdalorSocialRequestDispatcheropenDocument (string keys)
	{
		print ("Dummytext; at C# IxdalorSocialRequestDispatcheropenDocument:");
		string g_dummytext = string.Empty;
		
		// Another no-asset call that gives OnDialogComplete an empty string.
		IxdalorCallback logincall = new IxdalorCallback();
		logincall.OnDialogComplete (g_dummytext);
	}

	public static void IxdalorSocialRequestDispatcherBankInventorygetItem (string keys)
	{
		print ("Dummytext; at C# IxdalorSocialRequestDispatcherBankInventorygetItem:");
		string g_dummytext = string.Empty;

		TextAsset bindata = (TextAsset) Resources.Load ("getItem", typeof(TextAsset ));
		if (bindata == null) {
			print ("Dummytext; fail to load raw data:");
			return;
		}

		g_dummytext = bindata.text;
		
		print ("Dummytext; at C# IxdalorSocialRequestDispatcherBankInventorygetItem:"+g_dummytext);
		IxdalorCallback logincall = new IxdalorCallback();
		// The getItem text goes to GetItemCompleteSuccess.
		logincall.GetItemCompleteSuccess (g_dummytext);
	}

	public static void IxdalorSocialRequestDispatchercreateTransaction (string keys)
	{
		print ("Dummytext; at C# IxdalorSocialRequestDispatchercreateTransaction:");
		string g_dummytext = string.Empty;

		// createTransaction is the one asset behind all seven transaction methods below; create
		// and continue route it to TransactionWithDialogCompleteSuccess.
		TextAsset bindata = (TextAsset) Resources.Load ("createTransaction", typeof(TextAsset ));
		if (bindata == null) {
			print ("Dummytext; fail to load raw data:");
			return;
		}

		g_dummytext = bindata.text;
		
		print ("Dummytext; at C# IxdalorSocialRequestDispatchercreateTransaction:"+g_dummytext);
		IxdalorCallback logincall = new IxdalorCallback();
		logincall.TransactionWithDialogCompleteSuccess (g_dummytext);
	}

	public static void IxdalorSocialRequestDispatchercontinueTransaction (string keys)	//OK
	{
		print ("Dummytext; at C# IxdalorSocialRequestDispatchercontinueTransaction:");
		string g_dummytext = string.Empty;
		
		TextAsset bindata = (TextAsset) Resources.Load ("createTransaction", typeof(TextAsset ));
		if (bindata == null) {
			print ("Dummytext; fail to load raw data:");
			return;
		}
		
		g_dummytext = bindata.text;
		
		print ("Dummytext; at C# IxdalorSocialRequestDispatchercontinueTransaction:"+g_dummytext);
		IxdalorCallback logincall = new IxdalorCallback();
		logincall.TransactionWithDialogCompleteSuccess (g_dummytext);
	}

	public static void IxdalorSocialRequestDispatchercancelTransaction (string keys)		//OK
	{
		print ("Dummytext; at C# IxdalorSocialRequestDispatchercancelTransaction:");
		string g_dummytext = string.Empty;
		
		// Cancel, close, get, getPending and open send the same createTransaction text to
		// TransactionCompleteSuccess instead of the dialog variant.
		TextAsset bindata = (TextAsset) Resources.Load ("createTransaction", typeof(TextAsset ));
		if (bindata == null) {
			print ("Dummytext; fail to load raw data:");
			return;
		}
		
		g_dummytext = bindata.text;
		
		print ("Dummytext; at C# IxdalorSocialRequestDispatchercancelTransaction:"+g_dummytext);
		IxdalorCallback logincall = new IxdalorCallback();
		logincall.TransactionCompleteSuccess (g_dummytext);	
	}

	public static void IxdalorSocialRequestDispatchercloseTransaction (string keys)	//OK
	{
		print ("Dummytext; at C# IxdalorSocialRequestDispatchercloseTransaction:");
		string g_dummytext = string.Empty;
		
		TextAsset bindata = (TextAsset) Resources.Load ("createTransaction", typeof(TextAsset ));
		if (bindata == null) {
			print ("Dummytext; fail to load raw data:");
			return;
		}
		
		g_dummytext = bindata.text;
		
		print ("Dummytext; at C# IxdalorSocialRequestDispatchercloseTransaction:"+g_dummytext);
		IxdalorCallback logincall = new IxdalorCallback();
		logincall.TransactionCompleteSuccess (g_dummytext);
	}

	public static void IxdalorSocialRequestDispatchergetTransaction (string keys)	//OK
	{
		print ("Dummytext; at C# IxdalorSocialRequestDispatchergetTransaction:");
		string g_dummytext = string.Empty;
		
		TextAsset bindata = (TextAsset) Resources.Load ("createTransaction", typeof(TextAsset ));
		if (bindata == null) {
			print ("Dummytext; fail to load raw data:");
			return;
		}
		
		g_dummytext = bindata.text;
		
		print ("Dummytext; at C# IxdalorSocialRequestDispatchergetTransaction:"+g_dummytext);
		IxdalorCallback logincall = new IxdalorCallback();
		logincall.TransactionCompleteSuccess (g_dummytext);
	}

	public static void IxdalorSocialRequestDispatchergetPendingTransactions ()	//OK
	{
		print ("Dummytext; at C# IxdalorSocialRequestDispatchergetPendingTransactions:");
		string g_dummytext = string.Empty;
		
		TextAsset bindata = (TextAsset) Resources.Load ("createTransaction", typeof(TextAsset ));
		if (bindata == null) {
			print ("Dummytext; fail to load raw data:");
			return;
		}
		
		g_dummytext = bindata.text;
		
		print ("Dummytext; at C# IxdalorSocialRequestDispatchergetPendingTransactions:"+g_dummytext);
		IxdalorCallback logincall = new IxdalorCallback();
		logincall.TransactionCompleteSuccess (g_dummytext);
	}

	public static void IxdalorSocialRequestDispatcheropenTransaction (string keys)	//OK
	{
		print ("Dummytext; at C# IxdalorSocialRequestDispatcheropenTransaction:");
		string g_dummytext = string.Empty;
		
		TextAsset bindata = (TextAsset) Resources.Load ("createTransaction", typeof(TextAsset ));
		if (bindata == null) {
			print ("Dummytext; fail to load raw data:");
			return;
		}
		
		g_dummytext = bindata.text;
		
		print ("Dummytext; at C# IxdalorSocialRequestDispatcheropenTransaction:"+g_dummytext);
		IxdalorCallback logincall = new IxdalorCallback();
		logincall.TransactionCompleteSuccess (g_dummytext);
			}

	public static void IxdalorSocialRequestDispatchergetBalance ()	//OK
	{
		print ("Dummytext; at C# IxdalorSocialRequestDispatchergetBalance:");
		string g_dummytext = string.Empty;
		
		// The balance reply comes from the getbalance asset and goes to
		// JPOnGetBalanceCompleteSuccess.
		TextAsset bindata = (TextAsset) Resources.Load ("getbalance", typeof(TextAsset ));
		if (bindata == null) {
			print ("Dummytext; fail to load raw data:");
			return;
		}
		
		g_dummytext = bindata.text;
		
		print ("Dummytext; at C# IxdalorSocialRequestDispatchergetBalance:"+g_dummytext);
		IxdalorCallback logincall = new IxdalorCallback();
		logincall.JPOnGetBalanceCompleteSuccess (g_dummytext);
	}






	public static void Mobageinitialization (int region, int serverMode, string consumerKey, string consumerSecret, string appId)
	{

	}

	
	/// <summary>
	/// Returns without calling any handler, so a caller waiting for a dialog result here gets none.
	/// </summary>
	public static void MobageshowLoginDialog ()		//OK
	{

	}

	/// <summary>
	/// Also empty; no login status is reported back.
	/// </summary>
	public static void MobagecheckLoginStatus ()	//OK
	{

	}

	/// <summary>
	/// Empty, so calling it every frame costs only the call itself.
	/// </summary>
	public static void Mobagetick ()			//OK
	{
		
	}

	public static void MobageshowLogoutDialog()	//OK
	{
		print ("Dummytext; at C# MobageshowLogoutDialog:");
		string g_dummytext = string.Empty;
		
		IxdalorCallback logoutcall = new IxdalorCallback();
		// Logout loads no asset and hands LogoutComp an empty string, whereas
		// MobageaddLoginListener sends it the dummydata text.
		logoutcall.LogoutComp (g_dummytext);	
	}

	public static void GetvcNameStr () //ok
	{
		print ("Dummytext; at C# GetvcNameStr:");
		IxdalorCallback virtualcurrcall = new IxdalorCallback();
		// The fixed literal goes straight to the callback's GetvcNameStr, so the editor always
		// reports the same value and needs no asset.
		virtualcurrcall.GetvcNameStr ("MobaCoin");	
	}
	
	public static void GetMarketCode ()//ok
	{
		print ("Dummytext; at C# GetvcNameStr:");
		IxdalorCallback virtualcurrcall = new IxdalorCallback();
		// The market code is a fixed literal passed to the callback's GetMarketCode.
		virtualcurrcall.GetMarketCode ("amkt");	
	}
	
	public static void TextDataGetEntries ()
	{
		print ("Dummytext; at C# IxdalorSocialRequestDispatcherTextDataGetEntries:");
		string g_dummytext = string.Empty;

		TextAsset bindata = (TextAsset) Resources.Load ("TextDataGetEntries", typeof(TextAsset ));
		if(bindata == null)
		{
			print ("Dummytext; fail to load raw data:");
			return;
		}
		g_dummytext = bindata.text;

		print ("Dummytext; at C# IxdalorSocialRequestDispatcherTextDataGetEntries:"+g_dummytext);
		IxdalorCallback textdatacall = new IxdalorCallback();
		textdatacall.OnTextDataGetEntriesCompleteSuccess(g_dummytext);
	}
	
	public static void TextDataCreateEntries ()
	{
		print ("Dummytext; at C# IxdalorSocialRequestDispatcherTextDataCreateEntries:");
		string g_dummytext = string.Empty;

		TextAsset bindata = (TextAsset) Resources.Load ("TextDataCreateEntries", typeof(TextAsset ));
		if(bindata == null)
		{
			print ("Dummytext; fail to load raw data:");
			return;
		}
		g_dummytext = bindata.text;

		print ("Dummytext; at C# IxdalorSocialRequestDispatcherTextDataCreateEntries:"+g_dummytext);
		IxdalorCallback textdatacall = new IxdalorCallback();
		textdatacall.OnTextDataCreateEntriesCompleteSuccess(g_dummytext);
	}
	
	public static void TextDataUpdateEntries ()
	{
		print ("Dummytext; at C# IxdalorSocialRequestDispatcherTextDataUpdateEntries:");
		string g_dummytext = string.Empty;

		TextAsset bindata = (TextAsset) Resources.Load ("TextDataUpdateEntries", typeof(TextAsset ));
		if(bindata == null)
		{
			print ("Dummytext; fail to load raw data:");
			return;
		}
		g_dummytext = bindata.text;

		print ("Dummytext; at C# IxdalorSocialRequestDispatcherTextDataUpdateEntries:"+g_dummytext);
		IxdalorCallback textdatacall = new IxdalorCallback();
		textdatacall.OnTextDataUpdateEntriesCompleteSuccess(g_dummytext);
	}
	
	public static void TextDataDeleteEntries ()
	{
		print ("Dummytext; at C# IxdalorSocialRequestDispatcherTextDataDeleteEntries:");
		string g_dummytext = string.Empty;

		// Loads its own TextDataDeleteEntries asset; a missing asset ends the call like the
		// others.
		TextAsset bindata = (TextAsset) Resources.Load ("TextDataDeleteEntries", typeof(TextAsset ));
		if(bindata == null)
		{
			print ("Dummytext; fail to load raw data:");
			return;
		}
		g_dummytext = bindata.text;

		print ("Dummytext; at C# IxdalorSocialRequestDispatcherTextDataDeleteEntries:"+g_dummytext);
		IxdalorCallback textdatacall = new IxdalorCallback();
		textdatacall.OnTextDataUpdateEntriesCompleteSuccess(g_dummytext);
	}
}
