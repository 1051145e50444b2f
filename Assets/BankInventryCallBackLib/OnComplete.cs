namespace BankInventryCallBackLib
{
	public class OnComplete
	{
		OnSuccess	onSuccess;
		OnError		onError;

		public OnComplete() {}

		public
		void SetSuccessCallBack(OnSuccess del){	onSuccess = del;	}

		public
		void SetErrorCallBack(OnError del){	onError = del;	}

		/////////////////////////////////////////////////////////
		public
		void
		GetonSuccess(string key)
		{	IxdalorItemData item = LitJson.JsonMapper.ToObject<IxdalorItemData>(key);
			// One item per call; key must be a single JSON object matching IxdalorItemData.
			onSuccess(item);
		}

		public
		void
		GetonError(string key)
		{	IxdalorError err = LitJson.JsonMapper.ToObject<IxdalorError>(key);
			onError(err);
		}
	}
}
