namespace LogoutCallBackLib
{
	public class OnComplete
	{
		/// <summary>
		/// Both handlers ignore key and call their delegate with no arguments; set both first.
		/// </summary>
		OnSuccess	onSuccess;
		OnCancel	onCancel;

		public OnComplete() {}

/*! @brief ログアウト完了後の通知を取るモジュールの設定関数
@param [in] onSuccess delegate先
*/
		public
		void
		SetSuccessCallBack(OnSuccess del)
		{	onSuccess = del;
		}

/*! @brief ログアウトキャンセル後の通知を取るモジュールの設定関数
@param [in] onCancel delegate先
*/
		public
		void
		SetCancelCallBack(OnCancel del)
		{	onCancel = del;
		}

		/////////////////////////////////////////////////////////
		public
		void
		GetonSuccess(string key)
		{	onSuccess();
		}

		public
		void
		GetonCancel(string key)
		{	onCancel();
		}
	}
}
