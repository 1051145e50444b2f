/*
 * Converts a UTF-8 reply into a list of strings split on commas and passes it to the success
 * delegate; error payloads are parsed from JSON into IxdalorError.
 */
using System;
using System.Collections.Generic;

namespace AppdataUpdateEntriesCallBackLib
{
	public class OnComplete
	{	OnSuccess	onSuccess;
		OnError		onError;

		/*! @brief コンストラクタ */
		public OnComplete(){	}

		/*! @brief Entry登録後の通知を取るモジュールの設定関数
		@param [in] onSuccess delegate先
		*/
		public
		void
		SetSuccessCallBack(OnSuccess fnc){	onSuccess = fnc;	}

		/*! @brief Entry登録後の通知を取るモジュールの設定関数
		@param [in] onError delegate先
		*/
		public
		void
		SetErrorCallBack(OnError fnc){	onError = fnc;	}		       		

		public
		void
		GetonSuccess(string utf8string)
		{	//UTF-8を変換
			string key = IxdalorDispatcher.UTF8ToUnicode(utf8string);
			List<string>	list = new List<string>();
		
			// Under 3 characters nothing is split, so "x" gives an empty list; "x,y" gives [x, y],
			// and empty fields are kept.
			if(key.Length >= 3)
			{	string[] keys = key.Split(',');

				foreach(string k in keys)
				{	list.Add(k);
				}
			}
			onSuccess(list);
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
