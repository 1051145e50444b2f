/*
 * Turns a UTF-8 comma-separated string into a list of strings for the success delegate, and parses
 * error payloads from JSON into IxdalorError.
 */
using System;
using System.Collections.Generic;

namespace AppdataDelEntriesCallBackLib
{
	public class OnComplete
	{
		OnSuccess	onSuccess;
		OnError		onError;

		public OnComplete()
		{
		}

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
		{	//UTF-8を変換
			string key = IxdalorDispatcher.UTF8ToUnicode(utf8string);

			List<string>	list = new List<string>();
		
			// Text under 3 characters yields an empty list: "a,b" gives [a, b], while "ab" or ""
			// gives no entries.
			if(key.Length >= 3)
			{	string[] keys;
				keys = key.Split(',');
				foreach(string k in keys)
				{	list.Add(k);
				}
			}
			onSuccess(list);
		}

		public
		void
		GetonError(string key)
		{	IxdalorError err = LitJson.JsonMapper.ToObject<IxdalorError>(key);
			onError(err);
		}
	}
}
