using System;

namespace PeopleUserCallBackLib
{
	public class OnComplete
	{
		OnSuccess		onSuccess;
		OnError			onError;

		/*! @brief コンストラクタ */
		public OnComplete(){}

/*! @brief ユーザー情報取得後の通知を取るモジュールの設定関数
@param [in] onSuccess delegate先
*/
		public
		void
		SetSuccessCallBack(OnSuccess del)
		{	onSuccess = del;
		}

/*! @brief ユーザー情報取得後の通知を取るモジュールの設定関数
@param [in] onError delegate先
*/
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
			// Age may arrive quoted. It is unquoted before mapping so LitJson can fill the int
			// field.
			key = userUtilityForUserAge(key);

			IxdalorUser result = LitJson.JsonMapper.ToObject<IxdalorUser>(key);
			onSuccess(result);
		}

		public
		void
		GetonError(string key)
		{
			IxdalorError err = LitJson.JsonMapper.ToObject<IxdalorError>(key);
			onError(err);
		}

		string
		userUtilityForUserAge(string key)
		{
			// Finds the "age" key and expects its colon 4 characters later. In "age":"20" both
			// quotes around 20 are removed, giving "age":20. Unquoted values are left as they are.
			int pos = key.IndexOf("\"age\":") + 1;
			if (pos < 1) return key;
			if (key[pos + 4] == ':')
			{	pos += 5;
				if (key[pos] == '\"') key = key.Remove(pos, 1);
				for ( ; pos < key.Length; pos++ )
				{	if ( key[pos] == ',' || key[pos] == '}' )
					{	if (key[pos-1] == '\"') key = key.Remove(pos - 1, 1);
						break;
					}
				}
			}

			return key;
		}
	}
}
