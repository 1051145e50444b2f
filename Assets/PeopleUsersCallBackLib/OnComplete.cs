/*
 * Parses the native people-users reply into IxdalorUser objects and an IxdalorResult holding
 * start, count and total, then passes both to the success delegate. Callers set both delegates
 * through the setters before a reply arrives. User objects are read from the text between the
 * users marker and the start marker by splitting on "},{", and each age value is unquoted before
 * LitJson maps the object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

using PeopleUsersCallBackLib;

namespace PeopleUsersCallBackLib
{
    /// <summary>
    /// Receives the native people-users reply and turns it into a list of IxdalorUser plus the
    /// paging counts in a IxdalorResult.
    /// </summary>
    public class OnComplete
    {
        /// <summary>
        /// Invoked once at the end of GetonSuccess; an unset delegate makes that call throw.
        /// </summary>
        private OnSuccess onSuccess;
        private OnError onError;

        public OnComplete()
        {
        }

        public void SetSuccessCallBack(OnSuccess del)
        {
            onSuccess = del;
        }
        public void SetErrorCallBack(OnError del)
        {
            onError = del;
        }
        /// <summary>
        /// Each marker is eight characters long, so its index plus 8 is the first character of its
        /// value.
        /// </summary>
        public void GetonSuccess(string utf8string)
        {
            string unicodeText = IxdalorDispatcher.UTF8ToUnicode(utf8string);

            int start = unicodeText.IndexOf("{Users::");
            int pos = unicodeText.IndexOf("{start::");
            // Takes the text after the users marker, up to two characters before the start marker.
            string str = unicodeText.Substring(start + 8, pos - 2 - (start + 8));

            List<IxdalorUser> users = new List<IxdalorUser>();
            int i, j;
            string separator = "},{";

            IxdalorUser tmpuser;
            string tmpuserstr;

            // A start marker found before index 12 leaves the user list empty.
            if (pos >= 12)
            {
                // Objects after the first start at i - 1, the '{' of the previous separator. For
                // {"id":"a"},{"id":"b"}, j = 9 gives Substring(0, 10), and i becomes 12.
                for (i = 0; (j = str.IndexOf(separator, i)) != -1; i = j + separator.Length)
                {

                    if (i == 0)
                    {
                        tmpuserstr = userUtilityForUserAge(str.Substring(i, j + 1 - i));
                        tmpuser = JsonMapper.ToObject<IxdalorUser>(tmpuserstr);
                    }
                    else
                    {
                        tmpuserstr = userUtilityForUserAge(str.Substring(i - 1, j + 2 - i));
                        tmpuser = JsonMapper.ToObject<IxdalorUser>(tmpuserstr);
                    }

                    users.Add(tmpuser);
                }

                // The text after the last separator is the final object, or the whole string if no
                // separator was found.
                if (i == 0)
                {
                    tmpuserstr = userUtilityForUserAge(str.Substring(i, str.Length));
                }
                else
                {
                    tmpuserstr = userUtilityForUserAge(str.Substring(i - 1));
                }
                tmpuser = JsonMapper.ToObject<IxdalorUser>(tmpuserstr);
                users.Add(tmpuser);

            }

            IxdalorResult result = new IxdalorResult();

            //get start value
            pos += 8;
            // Reads the digits up to the first '}': "{start::20}" gives 20 and "{start::}" gives
            // 0. If no '}' follows, the setter is never called.
            int k = pos;
            for (; k < unicodeText.Length; k++)
            {
                if (unicodeText[k] == '}')
                {
                    if (k == pos)
                    {
                        result.setStart(0);
                    }
                    else
                    {
                        result.setStart(int.Parse(unicodeText.Substring(pos, k - pos)));
                    }
                    break;
                }
            }

            //get count value
            pos = unicodeText.IndexOf("{count::") + 8;
            // Same scan for count, starting from its own marker.
            int l = pos;
            for (; l < unicodeText.Length; l++)
            {
                if (unicodeText[l] == '}')
                {
                    if (l == pos)
                    {
                        result.setCount(0);
                    }
                    else
                    {
                        result.setCount(int.Parse(unicodeText.Substring(pos, l - pos)));
                    }
                    break;
                }
            }

            //get total value
            pos = unicodeText.IndexOf("{total::") + 8;
            int m = pos;
            for (; m < unicodeText.Length; m++)
            {
                if (unicodeText[m] == '}')
                {
                    if (m == pos)
                    {
                        result.setTotal(0);
                    }
                    else
                    {
                        result.setTotal(int.Parse(unicodeText.Substring(pos, m - pos)));
                    }
                    break;
                }
            }

            // The list may be empty while the counts are still set.
            onSuccess(users, result);
        }

        public void GetonError(string key)
        {
            // Error text is mapped as JSON directly, without the UTF-8 conversion used on success.
            IxdalorError error_data = JsonMapper.ToObject<IxdalorError>(key);
            onError(error_data);
        }


        /// <summary>
        /// Unquotes the first "age" key's value so it maps as a number, e.g. "age":"25", becomes
        /// "age":25,.
        /// </summary>
        private string userUtilityForUserAge(string key)
        {
            // The + 1 puts i on the 'a' of age, so a missing key gives 0 and the text is returned
            // unchanged. After the check, i + 5 is the first character of the value.
            int i = key.IndexOf("\"age\":") + 1;
            if (i < 1)
            {
                return key;
            }

            if (key[i + 4] == ':')
            {
                i = i + 5;
                if (key[i] == '"')
                {
                    key = key.Remove(i, 1);
                }

                // Stops at the first ',' or '}' and drops a quote just before it. An unquoted
                // "age":25, passes through unchanged.
                for (; i < key.Length; i++)
                {
                    if (key[i] == ',' || key[i] == '}')
                    {
                        if (key[i - 1] == '"')
                        {
                            key = key.Remove(i - 1, 1);
                        }
                        break;
                    }
                }
            }
            return key;
        }

    }
}
