/*
 * Converts the native reply from UTF-8 and cuts it into pieces at each "entry::" tag. Each piece
 * is mapped with LitJson to an IxdalorText, and the list is passed to the success delegate. Error
 * text goes to the error delegate as an IxdalorError.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using TextdataGetEntriesCallBackLib;

namespace TextdataGetEntriesCallBackLib
{
    /// <summary>
    /// Turns a reply made of "entry::"-tagged JSON objects into a list of IxdalorText.
    /// </summary>
    public class OnComplete
    {
        private OnSuccess onSuccess;
        private OnError onError;

        public OnComplete()
        {
        }

        public void SetSuccessCallBack(OnSuccess fnc)
        {
            this.onSuccess = fnc;
        }

        public void SetErrorCallBack(OnError fnc)
        {
            this.onError = fnc;
        }

        public void GetonSuccess(string utf8string)
        {
            string unicodeText = IxdalorDispatcher.UTF8ToUnicode(utf8string);

            List<IxdalorText> entriesdata = new List<IxdalorText>();
            string tmptext;
            IxdalorText text_data;
            //Retrieving string one by one
            int start = 0;
            int end = 0;
            // Each pass strips everything up to and including the next 7-character tag, then takes
            // the text up to the following tag as one entry. For "entry::{A}entry::{B}", the first
            // pass yields {A} and leaves "entry::{B}". The second pass finds no further tag and
            // maps {B}. Remaining text of 8 or fewer characters, or text with no tag, ends the
            // loop, so such input gives an empty list.
            while (unicodeText.Length > 8)
            {
                start = unicodeText.IndexOf("entry::");

                if (start < 0)
                    break;

                unicodeText = unicodeText.Remove(0, 7 + start);
                end = unicodeText.IndexOf("entry::");

                if (end < 0)
                {
                    text_data = JsonMapper.ToObject<IxdalorText>(unicodeText);
                    entriesdata.Add(text_data);
                    break;
                }
                else
                {
                    tmptext = unicodeText.Substring(0, end);
                    text_data = JsonMapper.ToObject<IxdalorText>(tmptext);
                    entriesdata.Add(text_data);
                    unicodeText = unicodeText.Remove(0, end);
                }
            }

            onSuccess(entriesdata);
        }

        public void GetonError(string err)
        {
            IxdalorError error_data = JsonMapper.ToObject<IxdalorError>(err);
            onError(error_data);
        }
    }
}
