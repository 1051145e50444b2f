/*
 * Forwards the native update-entries result. Success carries no data and just invokes the success
 * delegate. Error text is mapped with LitJson to an IxdalorError for the error delegate. Both
 * delegates must be set beforehand.
 */
using UnityEngine;
using LitJson;

using TextdataUpdateEntriesCallBackLib;

namespace TextdataUpdateEntriesCallBackLib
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

        public void GetonSuccess()
        {
            onSuccess();
        }
        public void GetonError(string key)
        {
            IxdalorError error_data = JsonMapper.ToObject<IxdalorError>(key);
            onError(error_data);
        }
    }
}
