/*
 * Routes picker results to three delegates: picked ids and invited ids each arrive as one
 * comma-separated string and are passed on as lists, and dismissal calls a no-argument delegate,
 * ignoring its key.
 */
using System;
using System.Collections.Generic;

namespace FriendPickerCallBackLib
{
	public class OnComplete
	{
		onPicked		onPick;
		onInviteSent	onInvite;
		onDismiss		onDis;

		public OnComplete() {}

/*! @brief ピカー選択後の通知を取るモジュールの設定関数
@param [in] onPicked delegate先
*/
	public
	void
	SetPickedCallBack(onPicked del)
	{	onPick = del;
	}

/*! @brief 招待完了後の通知を取るモジュールの設定関数
@param [in] onInviteSent delegate先
*/
	public
	void
	SetInviteCallBack(onInviteSent del)
	{	onInvite = del;
	}

/*! @brief ピカーを閉じた後の通知を取るモジュールの設定関数
@param [in] onDismiss delegate先
*/
	public
	void
	SetDismissCallBack(onDismiss del)
	{	onDis = del;
	}		    


		/////////////////////////////////////////////////////////
		public
		void
		GetonPicked(string key)
		{
			List<string> result = new List<string>();
			string[]			results;
			// Split keeps empty fields, so "" gives one empty string and "a,,b" gives three
			// entries.
			results = key.Split(',');

			foreach(string r in results)
			{
				result.Add(r);
			}
			onPick(result);

		}

		public
		void
		GetonInvite(string key)
		{
			// Uses the same splitting as GetonPicked, but sends the result to the invite delegate.
			List<string> result = new List<string>();
			string[] results;
			results = key.Split(',');

			foreach(string r in results)
			{	result.Add(r);
			}
			onInvite(result);
		}

		public
		void
		GetonDismiss(string key)
		{	onDis();
		}
	}
}
