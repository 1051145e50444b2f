/*
 * Delegate signatures for creating a text entry: an error, or the resulting IxdalorText.
 */
namespace TextdataCreateEntriesCallBackLib
{
    public delegate void OnError(IxdalorError err);
    public delegate void OnSuccess(IxdalorText entry); 
}
