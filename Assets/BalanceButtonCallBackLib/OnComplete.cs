/*
 * Passes the success string to its delegate unchanged, with no UTF-8 conversion, and parses error
 * payloads from JSON into IxdalorError; both delegates must be set before use.
 */
namespace BalanceButtonCallBackLib
{
	public class OnComplete
	{
		OnSuccess	onSuccess;
		OnError		onError;

		public
		void
		SetSuccessCallBack(OnSuccess del)
		{
			onSuccess = del;
		}
		public
		void
		SetErrorCallBack(OnError del)
		{
			onError = del;
		}		    
		
		/////////////////////////////////////////////////////////
		public
		void
		GetonSuccess(string key)
		{
			onSuccess(key);
		}

		public
		void
		GetonError(string key)
		{
			IxdalorError err = LitJson.JsonMapper.ToObject<IxdalorError>(key);
			onError(err);
		}
	}
}
