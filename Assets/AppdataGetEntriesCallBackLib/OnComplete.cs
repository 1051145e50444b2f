/*
 * Converts a UTF-8 JSON object into a string-to-string dictionary for the success delegate, and
 * parses error payloads from JSON into IxdalorError; both delegates must be set before their Get
 * methods run.
 */
using System.Collections.Generic;

namespace AppdataGetEntriesCallBackLib
{
	public class OnComplete
	{	OnSuccess	onSuccess;
		OnError		onError;

		/*! @brief コンストラクタ */
		public OnComplete()
		{
		}

/*! @brief Entry取得後の通知を取るモジュールの設定関数
@param [in] onSuccess delegate先
*/
		public
		void
		SetSuccessCallBack(OnSuccess fnc)
		{
			onSuccess = fnc;
		}

/*! @brief Entry取得後の通知を取るモジュールの設定関数
@param [in] onError delegate先
*/
		public
		void
		SetErrorCallBack(OnError fnc)
		{
			onError = fnc;
		}		       		

		public
		void
		GetonSuccess(string utf8string)
		{
			//UTF-8を変換
			string key = IxdalorDispatcher.UTF8ToUnicode(utf8string);

			LitJson.JsonData results = LitJson.JsonMapper.ToObject(key);
			Dictionary<string, string>	list = new Dictionary<string, string>();
			// Only a top-level object is copied, in its key order, with each value rendered by
			// ToString; an array or scalar gives an empty dictionary.
			if ( results.IsObject )
			{
				System.Collections.IDictionaryEnumerator it = ((System.Collections.Specialized.IOrderedDictionary)results).GetEnumerator();
				while(it.MoveNext()){
					list.Add((string)it.Key, it.Value.ToString());
				}
			}
			onSuccess(list);
		}

		public
		void
		GetonError(string err)
		{
			IxdalorError error = LitJson.JsonMapper.ToObject<IxdalorError>(err);
			onError(error);
		}
	}
}
