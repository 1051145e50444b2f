/// <summary>
/// Holds a process-wide registry of callback slots, one group per kind of service call. Each group
/// pairs a nested OnComplete object, created once when the class is first used, with delegate
/// fields for the outcomes that kind can report. The delegate fields are static and start out null,
/// so every part of the program reads and writes the same slots, and a slot stays null until some
/// code assigns it. The class has no methods, so any wiring between the OnComplete objects and the
/// delegates lives in those nested types.
/// </summary>
public class IxdalorCallbackManager
{
	/// <summary>
	/// Login has the widest set of slots: besides its OnComplete object it keeps four delegates,
	/// for completion, login required, cancel and error.
	/// </summary>
	public static AddLoginCallBackLib.OnComplete		loginLib = new AddLoginCallBackLib.OnComplete ();
	public static AddLoginCallBackLib.onLoginComplete	logcmp;
	public static AddLoginCallBackLib.onLoginRequired	logreq;
	public static AddLoginCallBackLib.onCancel			logcancel;
	public static AddLoginCallBackLib.onError			logerr;
	
	/// <summary>
	/// Logout keeps success and cancel slots but, unlike the data groups below, no error slot.
	/// </summary>
	public static LogoutCallBackLib.OnComplete			logoutLib = new LogoutCallBackLib.OnComplete ();
	public static LogoutCallBackLib.OnSuccess			logoutok;
	public static LogoutCallBackLib.OnCancel			logoutcancel;
	
	/// <summary>
	/// The Appdata get, update and delete groups use the common shape of one OnComplete instance
	/// plus an OnSuccess and an OnError slot; the auth, blacklist, user, users and profanity groups
	/// repeat it.
	/// </summary>
	public static AppdataGetEntriesCallBackLib.OnComplete 	getetrLib = new AppdataGetEntriesCallBackLib.OnComplete ();
	public static AppdataGetEntriesCallBackLib.OnSuccess 	getetrok;
	public static AppdataGetEntriesCallBackLib.OnError		getetrng;
	
	public static AppdataUpdateEntriesCallBackLib.OnComplete 	upetrLib = new AppdataUpdateEntriesCallBackLib.OnComplete ();
	public static AppdataUpdateEntriesCallBackLib.OnSuccess 	upetrok;
	public static AppdataUpdateEntriesCallBackLib.OnError		upetrng;
	
	public static AppdataDelEntriesCallBackLib.OnComplete 	deletrLib = new AppdataDelEntriesCallBackLib.OnComplete ();
	public static AppdataDelEntriesCallBackLib.OnSuccess 	deletrok;
	public static AppdataDelEntriesCallBackLib.OnError		deletrng;
	
	
	public static AuthCallBackLib.OnComplete			authLib = new AuthCallBackLib.OnComplete ();
	public static AuthCallBackLib.OnSuccess				authok;
	public static AuthCallBackLib.OnError				authng;
	

	public static BlacklistCallBackLib.OnComplete 	blLib = new BlacklistCallBackLib.OnComplete ();
	public static BlacklistCallBackLib.OnSuccess 	blok;
	public static BlacklistCallBackLib.OnError		blng;
	
	public static PeopleUserCallBackLib.OnComplete 	usrLib = new PeopleUserCallBackLib.OnComplete ();
	public static PeopleUserCallBackLib.OnSuccess 	usrok;
	public static PeopleUserCallBackLib.OnError		usrng;
	
	public static PeopleUsersCallBackLib.OnComplete 	usrsLib = new PeopleUsersCallBackLib.OnComplete ();
	public static PeopleUsersCallBackLib.OnSuccess 	usrsok;
	public static PeopleUsersCallBackLib.OnError		usrsng;
	
	public static ProfanityCallBackLib.OnComplete 	prLib = new ProfanityCallBackLib.OnComplete ();
	public static ProfanityCallBackLib.OnSuccess 	prok;
	public static ProfanityCallBackLib.OnError		prng;
	
	/// <summary>
	/// The balance dialog group has only a dismiss slot, with no success or error delegate.
	/// </summary>
	public static BalanceDialogCompleteCallBackLib.OnComplete	balanceLib = new BalanceDialogCompleteCallBackLib.OnComplete();
	public static BalanceDialogCompleteCallBackLib.onDismiss	balaDis;

	/// <summary>
	/// The friend picker has three outcome slots: picked, invite sent and dismiss.
	/// </summary>
	public static FriendPickerCallBackLib.OnComplete 	fripickLib = new FriendPickerCallBackLib.OnComplete ();
	public static FriendPickerCallBackLib.onPicked 	picked;
	public static FriendPickerCallBackLib.onInviteSent 	invsnt;
	public static FriendPickerCallBackLib.onDismiss 	friDis;

	public static DialogCompleteCallBackLib.OnComplete 	dlgdisLib = new DialogCompleteCallBackLib.OnComplete ();
	public static DialogCompleteCallBackLib.onDismiss 	dlgdis;
	
	public static BankInventryCallBackLib.OnComplete 	bnkinvLib = new BankInventryCallBackLib.OnComplete ();
	public static BankInventryCallBackLib.OnSuccess 		bnkinvok;
	public static BankInventryCallBackLib.OnError		bnkinvng;
	
	/// <summary>
	/// Among the bank groups only this dialog transaction group adds an OnCancel slot to success
	/// and error.
	/// </summary>
	public static BankTranDlgCmpCallBackLib.OnComplete 	bnktrncmpLib = new BankTranDlgCmpCallBackLib.OnComplete ();
	public static BankTranDlgCmpCallBackLib.OnSuccess 	bnktrncmpok;
	public static BankTranDlgCmpCallBackLib.OnError		bnktrncmpng;
	public static BankTranDlgCmpCallBackLib.OnCancel		bnktrncmpcan;
	
	public static BankTranCmpCallBackLib.OnComplete 	bnktrnLib = new BankTranCmpCallBackLib.OnComplete ();
	public static BankTranCmpCallBackLib.OnSuccess 		bnktrnok;
	public static BankTranCmpCallBackLib.OnError		bnktrnng;

	public static BalanceButtonCallBackLib.OnComplete 	balancebtnLib = new BalanceButtonCallBackLib.OnComplete ();
	public static BalanceButtonCallBackLib.OnSuccess 	balanceok;
	public static BalanceButtonCallBackLib.OnError		balanceng;

	/// <summary>
	/// The Textdata groups follow the same success/error shape as the Appdata ones.
	/// </summary>
	public static TextdataGetEntriesCallBackLib.OnComplete 	textgetLib = new TextdataGetEntriesCallBackLib.OnComplete ();
	public static TextdataGetEntriesCallBackLib.OnSuccess 	textgetok;
	public static TextdataGetEntriesCallBackLib.OnError		textgetng;

	public static TextdataCreateEntriesCallBackLib.OnComplete 	textcreateLib = new TextdataCreateEntriesCallBackLib.OnComplete ();
	public static TextdataCreateEntriesCallBackLib.OnSuccess 	textcreateok;
	public static TextdataCreateEntriesCallBackLib.OnError		textcreateng;

	public static TextdataUpdateEntriesCallBackLib.OnComplete 	textupdateLib = new TextdataUpdateEntriesCallBackLib.OnComplete ();
	public static TextdataUpdateEntriesCallBackLib.OnSuccess 	textupdateok;
	public static TextdataUpdateEntriesCallBackLib.OnError		textupdateng;
	
	/// <summary>
	/// Market code breaks the pattern: its single result slot is an OnGetMarketCode delegate rather
	/// than a success/error pair.
	/// </summary>
	public static MarketCodeCallBackLib.OnComplete 		marketLib = new MarketCodeCallBackLib.OnComplete ();
	public static MarketCodeCallBackLib.OnGetMarketCode	marketcode;
}
