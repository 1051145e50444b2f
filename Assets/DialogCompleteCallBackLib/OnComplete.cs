/*
 * Holds one no-argument dismiss delegate, which SetSuccessCallBack sets and GetonSuccess invokes;
 * it must be set first.
 */
namespace DialogCompleteCallBackLib
{
	public class OnComplete
	{
		onDismiss	onDis;

		public OnComplete(){	}

/*! @brief ダイアログ表示後の通知を取るモジュールの設定関数
@param [in] onDismiss delegate先
*/
		public
		void
		SetSuccessCallBack(onDismiss del)
		{	onDis = del;
		}

		/////////////////////////////////////////////////////////
		public
		void
		GetonSuccess()
		{	onDis();
		}
	}
}
