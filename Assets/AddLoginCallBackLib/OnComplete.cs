/*
 * Stores four login-outcome delegates through setters and forwards each incoming notification to
 * the matching one; each delegate must be set first, because it is called without a null check.
 */
using UnityEngine;

namespace AddLoginCallBackLib
{
	public class OnComplete
	{
		onLoginComplete		onComp;
		onLoginRequired		oReqed;
		onCancel			onCancel;
		onError				onErr;

		public OnComplete()
		{
		}
		public
		void
		SetCompCallBack(onLoginComplete del)
		{	
			onComp = del;
		}

		public
		void
		SetReqedCallBack(onLoginRequired del)
		{
			oReqed = del;
		}

		public
		void
		SetCancelCallBack(onCancel del)
		{
			onCancel = del;
		}

		public
		void
		SetErrorCallBack(onError del)
		{
			onErr = del;
		}

/////////////////////////////////////////////////////////
		public
		void
		GetonComp(string key)
		{
			onComp(key);
		}

		public
		void
		GetonReqed(string key)
		{
			// The key argument is ignored here and in GetonCancel, because these two delegates
			// take no arguments.
			oReqed();
		}


		public
		void
		GetonCancel(string key)
		{
			onCancel();
		}

		public
		void
		GetonError(string key)
		{
			IxdalorError err = LitJson.JsonMapper.ToObject<IxdalorError>(key);
			onErr(err);
		}
	}
}
