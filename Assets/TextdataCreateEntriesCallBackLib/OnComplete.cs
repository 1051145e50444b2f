/*
 * Unity component that converts the native create-entry reply from UTF-8, logs it, maps it with
 * LitJson to an IxdalorText and passes it to the success delegate. Error text becomes an
 * IxdalorError for the error delegate.
 */
using UnityEngine;
using LitJson;

using TextdataCreateEntriesCallBackLib;

namespace TextdataCreateEntriesCallBackLib
{
    public class OnComplete : MonoBehaviour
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
            // Logs through MonoBehaviour.print, so every successful reply shows in the Unity
            // console.
            print("SampleApp; at C# TextdataCreateEntriesCallBackLib:" + unicodeText);

            IxdalorText text_data = JsonMapper.ToObject<IxdalorText>(unicodeText);
            onSuccess(text_data);
        }
        public void GetonError(string key)
        {
            IxdalorError error_data = JsonMapper.ToObject<IxdalorError>(key);
            onError(error_data);
        }
    }
}
