// The SDK glue: each editor dispatcher's sample reply through IxdalorCallback to the delegates set in IxdalorCallbackManager.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

public class SdkTests
{
	/// <summary>
	/// A sample error reply. Every error delegate below is expected to read its description, Not
	/// found.
	/// </summary>
	const string Err = "{\"code\":404,\"description\":\"Not found\"}";
	/// <summary>
	/// Records each callback hit in order. xUnit makes a new instance of the class for each test,
	/// so the list starts empty every time.
	/// </summary>
	readonly List<string> got = new List<string>();

	void Hit(string what) { got.Add(what); }

	[Fact]
	public void LoginEndsInFourWays()
	{
		Game.Fresh();
		// Each Geton method takes a raw reply string and calls the delegate set for it. The
		// completion id arrives as given, and the error reply is parsed for its description.
		var login = IxdalorCallbackManager.loginLib;
		login.SetCompCallBack(id => Hit("comp " + id));
		login.SetReqedCallBack(() => Hit("required"));
		login.SetCancelCallBack(() => Hit("cancel"));
		login.SetErrorCallBack(e => Hit("error " + e.description));
		login.GetonComp("1001");
		login.GetonReqed("");
		login.GetonCancel("");
		login.GetonError(Err);
		Assert.Equal(new[] { "comp 1001", "required", "cancel", "error Not found" }, got);
	}

	[Fact]
	public void LogoutFromTheDialogAndTheLoginListener()
	{
		Game.Fresh();
		IxdalorCallbackManager.logoutLib.SetSuccessCallBack(() => Hit("logout"));
		IxdalorCallbackManager.logoutLib.SetCancelCallBack(() => Hit("cancel"));
		// The logout dialog dispatcher and the login listener dispatcher each lead to one logout
		// success. The cancel comes from calling GetonCancel directly.
		dummydataForIDEEditor.MobageshowLogoutDialog();
		dummydataForIDEEditor.MobageaddLoginListener();
		IxdalorCallbackManager.logoutLib.GetonCancel("");
		Assert.Equal(new[] { "logout", "logout", "cancel" }, got);
	}

	[Fact]
	public void AppDataGetUpdateDelete()
	{
		Game.Fresh();
		Dictionary<string, string> entries = null;
		// The entries reply arrives as a dictionary from key to value.
		IxdalorCallbackManager.getetrLib.SetSuccessCallBack(d => entries = d);
		IxdalorCallbackManager.upetrLib.SetSuccessCallBack(k => Hit("update " + string.Join("|", k)));
		IxdalorCallbackManager.deletrLib.SetSuccessCallBack(k => Hit("delete " + string.Join("|", k)));
		dummydataForIDEEditor.IxdalorSocialRequestDispatcherGetEntries("stage,score");
		// The update and delete dispatchers get empty arguments yet report stage and score, so
		// their keys come from the sample reply and not from the argument.
		dummydataForIDEEditor.IxdalorSocialRequestDispatcherUpdateEntries("");
		dummydataForIDEEditor.IxdalorSocialRequestDispatcherDeleteEntries("");
		// A reply of "ab" yields an empty key array, which joins to nothing after "update ".
		new IxdalorCallback().OnUpdateEntriesCompleteSuccess("ab");
		Assert.Equal("3", entries["stage"]);
		Assert.Equal("1200", entries["score"]);
		Assert.Equal(new[] { "update stage|score", "delete stage|score", "update " }, got);
	}

	[Fact]
	public void AuthGivesTheVerifierDecodedFromUtf8()
	{
		Game.Fresh();
		// Hit is passed as a method group, so the verifier string itself is recorded.
		IxdalorCallbackManager.authLib.SetSuccessCallBack(Hit);
		// The sample authorization reply hands verifier0001 to the success delegate.
		dummydataForIDEEditor.IxdalorSocialRequestDispatcherAuth("");
		// The text's UTF-8 bytes are passed as Latin-1 characters, one per byte. The callback
		// turns them back into the original text, and text passed as it is also comes out
		// unchanged.
		new IxdalorCallback().AuthorizeTokenSuccess(Encoding.Latin1.GetString(Encoding.UTF8.GetBytes("モバ")));
		new IxdalorCallback().AuthorizeTokenSuccess("モバ");
		Assert.Equal(new[] { "verifier0001", "モバ", "モバ" }, got);
	}

	[Fact]
	public void BlacklistGivesIdsAndCounts()
	{
		Game.Fresh();
		// Each hit records the id count, the ids, and the start, count and total of the result
		// range.
		IxdalorCallbackManager.blLib.SetSuccessCallBack((ids, r) => Hit(ids.Count + ":" + string.Join("|", ids) + " " + r.start + "/" + r.count + "/" + r.total));
		dummydataForIDEEditor.IxdalorSocialRequestDispatcherCheckBlackList("");
		// An empty id block with zero counts gives no ids and a range of 0/0/0.
		new IxdalorCallback().OnCheckBlacklistCompleteSuccess("{{}}{start::0}{count::0}{total::0}");
		Assert.Equal(new[] { "2:1004|1005 0/2/2", "0: 0/0/0" }, got);
	}

	[Fact]
	public void OneUserIsFilled()
	{
		Game.Fresh();
		IxdalorCallbackManager.usrLib.SetSuccessCallBack(u => Hit(u.nickname));
		// The current-user sample and the user sample give different nicknames: Player and
		// Friend1.
		dummydataForIDEEditor.IxdalorSocialRequestDispatcherGetCurrentUser("");
		dummydataForIDEEditor.IxdalorSocialRequestDispatcherGetUser("");
		// an about-me text with "age" in it is not taken for the age
		new IxdalorCallback().OnGetUserCompleteSuccess("{\"aboutMe\":\"my age : 30\",\"nickname\":\"Sam\",\"age\":\"30\"}");
		Assert.Equal(new[] { "Player", "Friend1", "Sam" }, got);
	}

	[Fact]
	public void UsersListsAndCounts()
	{
		Game.Fresh();
		IxdalorCallbackManager.usrsLib.SetSuccessCallBack((users, r) => Hit(string.Join("|", users.Select(u => u.nickname)) + " " + r.start + "/" + r.count + "/" + r.total));
		// The friends and users samples give the same two friends, while the friends-with-game
		// sample gives one.
		dummydataForIDEEditor.IxdalorSocialRequestDispatcherGetFriends("");
		dummydataForIDEEditor.IxdalorSocialRequestDispatcherGetFriendsWithGame("");
		dummydataForIDEEditor.IxdalorSocialRequestDispatcherGetUsers("");
		// An empty Users block still yields its range: start 5, count 0, total 9.
		new IxdalorCallback().OnGetUsersCompleteSuccess("{Users::}}{start::5}{count::0}{total::9}");
		new IxdalorCallback().OnGetUsersCompleteSuccess("{Users::{\"aboutMe\":\"my age : 30\",\"nickname\":\"Sam\",\"age\":\"30\"}}}{start::0}{count::1}{total::1}");
		Assert.Equal(new[] { "Friend1|Friend2 0/2/2", "Friend1 0/1/1", "Friend1|Friend2 0/2/2", " 5/0/9", "Sam 0/1/1" }, got);
	}

	[Fact]
	public void ProfanityIsTrueOnlyForTRUE()
	{
		Game.Fresh();
		IxdalorCallbackManager.prLib.SetSuccessCallBack(p => Hit(p.ToString()));
		// The sample reply reads as false.
		dummydataForIDEEditor.IxdalorSocialRequestDispatchercheckProfanity("");
		// The check is case sensitive: TRUE gives true, but true gives false.
		new IxdalorCallback().OnCheckProfanityCompleteSuccess("TRUE");
		new IxdalorCallback().OnCheckProfanityCompleteSuccess("true");
		Assert.Equal(new[] { "False", "True", "False" }, got);
	}

	[Fact]
	public void BalanceButtonFeedsTheBalanceWidget()
	{
		Game.Fresh();
		// The balance widget's own handlers are set as the delegates, so replies write straight
		// into its static strings.
		IxdalorCallbackManager.balancebtnLib.SetSuccessCallBack(IxdalorBalanceControl.BalanceOnSuccess);
		IxdalorCallbackManager.balancebtnLib.SetErrorCallBack(IxdalorBalanceControl.BalanceOnError);
		dummydataForIDEEditor.IxdalorSocialRequestDispatchergetBalance();
		Assert.Equal("0", IxdalorBalanceControl.valBalance);
		// Of "120,x", only the text before the comma is kept as the balance. An error reply then
		// sets the shown balance to two dashes.
		new IxdalorCallback().JPOnGetBalanceCompleteSuccess("120,x");
		Assert.Equal("120", IxdalorBalanceControl.valBalance);
		IxdalorCallbackManager.balancebtnLib.GetonError(Err);
		Assert.Equal("--", IxdalorBalanceControl.valBalance);
		dummydataForIDEEditor.GetvcNameStr();
		Assert.Equal("MobaCoin", IxdalorBalanceControl.currencyName);
	}

	[Fact]
	public void BalanceWidgetLayout()
	{
		Game.Fresh();
		// From a 276 by 92 sub-rect at 10,20, specifyBaseRect sets the currency name, the amount
		// and the coin icon to these rects.
		IxdalorBalanceControl.subdrawRect = new Rect(10, 20, 276, 92);
		IxdalorBalanceControl.specifyBaseRect();
		Assert.Equal(new Rect(-10, 10, 210, 70), IxdalorBalanceControl.currencyNamedrawRect);
		Assert.Equal(new Rect(34, 64, 150, 40), IxdalorBalanceControl.balancedrawRect);
		Assert.Equal(new Rect(190, 24, 84, 84), IxdalorBalanceControl.CoindrawRect);
		IxdalorBalanceControl.drawRect = new Rect(5, 7, 0, 0);
		// The result depends on the screen rect passed in. A 300 by 200 screen gives a full-width
		// rect at y 57; a 300 by 50 screen gives a 150 by 50 rect at 80,7.
		Assert.Equal(new Rect(5, 57, 300, 100), IxdalorBalanceControl.calcMainRect(new Rect(0, 0, 300, 200)));
		Assert.Equal(new Rect(80, 7, 150, 50), IxdalorBalanceControl.calcMainRect(new Rect(100, 100, 300, 50)));
		// at 960x640 the widget is at least 288x96
		Rect small = new Rect(1, 2, 10, 10);
		// A rect that is too small keeps its position, is grown to the minimum, and the call
		// returns true.
		Assert.True(IxdalorBalanceControl.checkValidRect(ref small));
		Assert.Equal(new Rect(1, 2, 288, 96), small);
	}

	// a host of the balance widget: it is drawn from OnGUI every frame, as its summary asks
	class BalanceHost : MonoBehaviour
	{
		/// <summary>
		/// Counts the OnGUI calls in which the button reported a click.
		/// </summary>
		public int clicks;
		void OnGUI() { if (IxdalorBalanceControl.AndroidBalanceButton()) clicks++; }
	}

	[Fact]
	public void BalanceWidgetReportsItsClickOnce()
	{
		Game.Fresh();
		IxdalorBalanceControl.drawRect = new Rect(10, 20, 276, 92);
		BalanceHost host = new GameObject("Balance").AddComponent<BalanceHost>();
		// drawRect spans x 10 to 286 and y 20 to 112, so the tap at 100,60 counts one click. The
		// later tap at y 580 leaves the count at one.
		Game.Tap(100, 60);
		Assert.Equal(1, host.clicks);
		Game.Tap(100, 580);
		Assert.Equal(1, host.clicks);
	}

	[Fact]
	public void FriendPickerPicksThenDismisses()
	{
		Game.Fresh();
		// The sample picker reply reports two picked ids and then a dismiss. The invite comes from
		// the direct GetonInvite call.
		IxdalorCallbackManager.fripickLib.SetPickedCallBack(ids => Hit("picked " + string.Join("|", ids)));
		IxdalorCallbackManager.fripickLib.SetInviteCallBack(ids => Hit("invited " + string.Join("|", ids)));
		IxdalorCallbackManager.fripickLib.SetDismissCallBack(() => Hit("dismiss"));
		dummydataForIDEEditor.IxdalorSocialRequestDispatcheropenFriendPicker("");
		IxdalorCallbackManager.fripickLib.GetonInvite("1003");
		Assert.Equal(new[] { "picked 1002|1003", "dismiss", "invited 1003" }, got);
	}

	[Fact]
	public void DialogsCompleteThroughTheDialogLib()
	{
		Game.Fresh();
		IxdalorCallbackManager.dlgdisLib.SetSuccessCallBack(() => Hit("dismiss"));
		// Each of the five dialog dispatchers ends in one success on the dialog lib, giving five
		// hits.
		dummydataForIDEEditor.IxdalorSocialRequestDispatcheropenUserProfile("");
		dummydataForIDEEditor.IxdalorSocialRequestDispatchershowBankUI();
		dummydataForIDEEditor.IxdalorSocialRequestDispatcheropenshowBalanceDialog();
		dummydataForIDEEditor.IxdalorSocialRequestDispatcherlaunchPortalApp();
		dummydataForIDEEditor.IxdalorSocialRequestDispatcheropenDocument("");
		Assert.Equal(5, got.Count);
	}

	[Fact]
	public void BankInventoryItemIsFilled()
	{
		Game.Fresh();
		IxdalorCallbackManager.bnkinvLib.SetSuccessCallBack(i => Hit(i.id + " " + i.name + " " + i.price + " " + i.description));
		// The sample item fills in the id, name, price and description.
		dummydataForIDEEditor.IxdalorSocialRequestDispatcherBankInventorygetItem("");
		Assert.Equal(new[] { "item001 Hat 100 A hat" }, got);
	}

	[Fact]
	public void BankTransactionsWithAndWithoutDialog()
	{
		Game.Fresh();
		IxdalorCallbackManager.bnktrncmpLib.SetSuccessCallBack(t => Hit("dialog " + t.id));
		IxdalorCallbackManager.bnktrncmpLib.SetCancelCallBack(() => Hit("dialog cancel"));
		IxdalorCallbackManager.bnktrnLib.SetSuccessCallBack(t => Hit("plain " + t.id));
		// Create and continue reach the dialog transaction lib. Cancel, close, get, get-pending
		// and open reach the plain lib, one hit each.
		dummydataForIDEEditor.IxdalorSocialRequestDispatchercreateTransaction("");
		dummydataForIDEEditor.IxdalorSocialRequestDispatchercontinueTransaction("");
		IxdalorCallbackManager.bnktrncmpLib.GetonCancel("");
		dummydataForIDEEditor.IxdalorSocialRequestDispatchercancelTransaction("");
		dummydataForIDEEditor.IxdalorSocialRequestDispatchercloseTransaction("");
		dummydataForIDEEditor.IxdalorSocialRequestDispatchergetTransaction("");
		dummydataForIDEEditor.IxdalorSocialRequestDispatchergetPendingTransactions();
		dummydataForIDEEditor.IxdalorSocialRequestDispatcheropenTransaction("");
		// A reply holding just the json serialize error text still reaches the plain success
		// delegate, with an empty id.
		new IxdalorCallback().TransactionCompleteSuccess("json serialize error:");
		Assert.Equal(new[] { "dialog tx001", "dialog tx001", "dialog cancel", "plain tx001", "plain tx001", "plain tx001", "plain tx001", "plain tx001", "plain " }, got);
	}

	[Fact]
	public void MarketCodeOnlyWhenNumeric()
	{
		Game.Fresh();
		IxdalorCallbackManager.marketLib.SetMarketCodeCallBack(c => Hit("code " + c));
		// The sample market code is not a number, so it is logged and the delegate is not called.
		// The numeric reply that follows is passed on.
		dummydataForIDEEditor.GetMarketCode();
		new IxdalorCallback().GetMarketCode("2");
		Assert.Equal(new[] { "code 2" }, got);
		Assert.Contains("IxdalorCallback; market code is not a number: amkt", Engine.Output);
	}

	[Fact]
	public void TextDataGetCreateUpdate()
	{
		Game.Fresh();
		IxdalorCallbackManager.textgetLib.SetSuccessCallBack(l => Hit("get " + string.Join("|", l.Select(t => t.id + ":" + t.data + ":" + t.writerId))));
		IxdalorCallbackManager.textcreateLib.SetSuccessCallBack(t => Hit("create " + t.id + ":" + t.data + ":" + t.groupName));
		IxdalorCallbackManager.textupdateLib.SetSuccessCallBack(() => Hit("update"));
		// The get sample gives two entries, each with a writer id.
		dummydataForIDEEditor.TextDataGetEntries();
		// An entry block without a writer id leaves writerId empty.
		new IxdalorCallback().OnTextDataGetEntriesCompleteSuccess("\nentry::{\"id\":\"t9\",\"data\":\"x\"}");
		dummydataForIDEEditor.TextDataCreateEntries();
		// The update sample and the delete sample both reach the update delegate.
		dummydataForIDEEditor.TextDataUpdateEntries();
		dummydataForIDEEditor.TextDataDeleteEntries();
		Assert.Equal(new[] { "get t1:Hello:1001|t2:Hi:1002", "get t9:x:", "create t3:New:board", "update", "update" }, got);
	}

	[Fact]
	public void EveryErrorReplyIsParsed()
	{
		Game.Fresh();
		// Fourteen libs get an error delegate. Each then gets the same Err reply and must yield
		// its description.
		IxdalorCallbackManager.getetrLib.SetErrorCallBack(e => Hit(e.description));
		IxdalorCallbackManager.upetrLib.SetErrorCallBack(e => Hit(e.description));
		IxdalorCallbackManager.deletrLib.SetErrorCallBack(e => Hit(e.description));
		IxdalorCallbackManager.authLib.SetErrorCallBack(e => Hit(e.description));
		IxdalorCallbackManager.blLib.SetErrorCallBack(e => Hit(e.description));
		IxdalorCallbackManager.usrLib.SetErrorCallBack(e => Hit(e.description));
		IxdalorCallbackManager.usrsLib.SetErrorCallBack(e => Hit(e.description));
		IxdalorCallbackManager.prLib.SetErrorCallBack(e => Hit(e.description));
		IxdalorCallbackManager.bnkinvLib.SetErrorCallBack(e => Hit(e.description));
		IxdalorCallbackManager.bnktrncmpLib.SetErrorCallBack(e => Hit(e.description));
		IxdalorCallbackManager.bnktrnLib.SetErrorCallBack(e => Hit(e.description));
		IxdalorCallbackManager.textgetLib.SetErrorCallBack(e => Hit(e.description));
		IxdalorCallbackManager.textcreateLib.SetErrorCallBack(e => Hit(e.description));
		IxdalorCallbackManager.textupdateLib.SetErrorCallBack(e => Hit(e.description));
		IxdalorCallbackManager.getetrLib.GetonError(Err);
		IxdalorCallbackManager.upetrLib.GetonError(Err);
		IxdalorCallbackManager.deletrLib.GetonError(Err);
		IxdalorCallbackManager.authLib.GetonError(Err);
		IxdalorCallbackManager.blLib.GetonError(Err);
		IxdalorCallbackManager.usrLib.GetonError(Err);
		IxdalorCallbackManager.usrsLib.GetonError(Err);
		IxdalorCallbackManager.prLib.GetonError(Err);
		IxdalorCallbackManager.bnkinvLib.GetonError(Err);
		IxdalorCallbackManager.bnktrncmpLib.GetonError(Err);
		IxdalorCallbackManager.bnktrnLib.GetonError(Err);
		IxdalorCallbackManager.textgetLib.GetonError(Err);
		IxdalorCallbackManager.textcreateLib.GetonError(Err);
		IxdalorCallbackManager.textupdateLib.GetonError(Err);
		Assert.Equal(Enumerable.Repeat("Not found", 14), got);
	}

	[Fact]
	public void MissingSampleOnlyLogs()
	{
		Game.Fresh();
		IxdalorCallbackManager.bnkinvLib.SetSuccessCallBack(i => Hit(i.id));
		// The getItem sample reply is read from Resources beside the test binaries. It is moved
		// aside for this call and put back in finally, so later tests still find it.
		string file = Path.Combine(System.AppContext.BaseDirectory, "Resources", "getItem.txt");
		File.Move(file, file + ".off");
		try { dummydataForIDEEditor.IxdalorSocialRequestDispatcherBankInventorygetItem(""); }
		finally { File.Move(file + ".off", file); }
		// With no sample file, no callback runs and the failure is the last line logged.
		Assert.Empty(got);
		Assert.Equal("Dummytext; fail to load raw data:", Engine.Output.Last());
	}
}
