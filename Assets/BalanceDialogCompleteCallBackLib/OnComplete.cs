namespace BalanceDialogCompleteCallBackLib
{
	public class OnComplete
	{
		/// <summary>
		/// Holds the delegate for when the balance dialog is dismissed.
		/// </summary>
		onDismiss	onDis;

		public OnComplete(){	}

		/*! @brief ダイアログ表示後の通知を取るモジュールの設定関数
		 * @param [in] onDismiss delegate先
		 * */
		public
		void
		SetSuccessCallBack(onDismiss del)
		{	onDis = del;
		}
	}
}
