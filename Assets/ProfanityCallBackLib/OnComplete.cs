/*
 * Maps the native profanity reply to a bool for the success delegate, and maps JSON error text to
 * an IxdalorError for the error delegate. Both delegates must be set first.
 */
using UnityEngine;
using LitJson;
using ProfanityCallBackLib;

namespace ProfanityCallBackLib
{
    public class OnComplete
    {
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

        public void GetonSuccess(string key)
        {
            bool judgement = false;

            // Only the exact, case-sensitive string "TRUE" counts as profane. Anything else, null
            // included, reports false.
            if (key == "TRUE")
            {
                judgement = true;
            }

            onSuccess(judgement);
        }
        public void GetonError(string key)
        {
            IxdalorError error_data = LitJson.JsonMapper.ToObject<IxdalorError>(key);
            onError(error_data);
        }
    }
}
