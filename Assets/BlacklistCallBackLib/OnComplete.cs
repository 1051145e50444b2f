/*
 * Parses a custom text reply into a list of ids and an IxdalorResult holding start, count and
 * total, then passes both to the success delegate; errors are parsed from JSON.
 */
using System;
using System.Collections.Generic;

namespace BlacklistCallBackLib
{
	public class OnComplete
	{
		OnSuccess	onSuccess;
		OnError		onError;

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
		GetonSuccess(string utf8string)
		{	string key = IxdalorDispatcher.UTF8ToUnicode(utf8string);
			int pos = key.IndexOf("{start::");
			// Ids lie between a 2-character prefix and the 2 characters before "{start::". That
			// span is split on commas, keeping empty fields; an empty span gives no ids.
			string id = key.Substring(2, pos - 2 - 2);

			List<string> idlst  = new List<string>();
			// For example, "ab1,2,3cd{start::..." gives pos 9 and the span "1,2,3", so the ids are
			// 1, 2 and 3.
			string[] results = id.Length == 0 ? new string[0] : id.Split(',');
			foreach(string r in results)
			{	idlst.Add(r);
			}

			IxdalorResult resDt = new IxdalorResult();
			// Skips the 8 characters of "{start::" to reach its first digit.
			pos += 8;

			int  start = pos;
			// Reads up to the next '}': empty digits, as in "{start::}", give 0, and "{start::12}"
			// gives 12 through int.Parse.
			for( ; pos < key.Length; pos++ )
			{	if ( key[pos] == '}')
				{	if(start == pos)
						resDt.setStart(0);
					else
						resDt.setStart(int.Parse( key.Substring(start, pos - start) ));
					break;
				}

			}

			// Count and total are each found by a fresh search of the whole string and are parsed
			// the same way as start.
			pos = key.IndexOf("{count::") + 8;

			start = pos;
			for( ; pos < key.Length; pos++ )
			{	if ( key[pos] == '}')
				{	if(start == pos)
						resDt.setCount(0);
					else
						resDt.setCount(int.Parse( key.Substring(start, pos - start) ));
					break;
				}
			}

			pos = key.IndexOf("{total::") + 8;

			start = pos;
			for( ; pos < key.Length; pos++ )
			{	if ( key[pos] == '}')
				{	if(start == pos)
						resDt.setTotal(0);
					else
						resDt.setTotal(int.Parse( key.Substring(start, pos - start) ));
					break;
				}
			}
			onSuccess(idlst, resDt);
		}

		public
		void
		GetonError(string key)
		{	IxdalorError err = LitJson.JsonMapper.ToObject<IxdalorError>(key);
			onError(err);
		}
	}
}
