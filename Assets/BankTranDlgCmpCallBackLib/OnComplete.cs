/*
 * Sends transaction JSON to IxdalorTransaction and error JSON to IxdalorError before passing each
 * to its delegate, and adds a cancel path that calls a no-argument delegate and ignores the key.
 */
using UnityEngine;

namespace BankTranDlgCmpCallBackLib
{
	public class OnComplete
	{
		private	OnSuccess	onSuccess;
		private	OnError		onError;
		private OnCancel	onCancel;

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

		public
		void
		SetCancelCallBack(OnCancel del)
		{	onCancel = del;
		}

		/////////////////////////////////////////////////////////
		public
		void
		GetonSuccess(string key)
		{	IxdalorTransaction result;
			
			// The marker string is matched exactly and becomes an empty transaction with that
			// comment, rather than being parsed.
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
		{	IxdalorError err = LitJson.JsonMapper.ToObject<IxdalorError>(key);
			onError(err);
		}

		public
		void
		GetonCancel(string key)
		{	onCancel();
		}
	}
}
