/*
 * Converts a success string from UTF-8 and forwards it to its delegate, and parses error payloads
 * from JSON into IxdalorError before passing them on; set both delegates first.
 */
namespace AuthCallBackLib
{
	public class OnComplete
	{
		OnSuccess	onSuccess;
		OnError		onError;

		public OnComplete(){}

		public
		void
		SetSuccessCallBack(OnSuccess del)
		{	onSuccess = del;
		}

		public
		void
		SetErrorCallBack(OnError del)
		{	onError = del;
		}		    


		/////////////////////////////////////////////////////////
		public
		void
		GetonSuccess(string utf8string)
		{
			string key = IxdalorDispatcher.UTF8ToUnicode(utf8string);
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
