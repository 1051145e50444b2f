/*
 * Parses a transaction reply from JSON into IxdalorTransaction for the success delegate, and
 * parses error replies into IxdalorError.
 */
using UnityEngine;

namespace BankTranCmpCallBackLib
{
	public class OnComplete
	{			
		private	OnSuccess	onSuccess;
		private	OnError		onError;

		public OnComplete() {}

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
		GetonSuccess(string key)
		{	IxdalorTransaction result;
			
			// This literal marker is not JSON, so instead of parsing it the code builds an empty
			// transaction whose comment carries the marker.
			if( key == "json serialize error:" )
			{	result = new IxdalorTransaction();
				result.comment = "json serialize error:";
			}
			else
			{	result = LitJson.JsonMapper.ToObject<IxdalorTransaction>(key);
			}

			onSuccess(result);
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
