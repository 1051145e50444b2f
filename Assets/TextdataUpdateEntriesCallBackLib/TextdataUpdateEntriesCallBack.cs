/*
 * Delegate signatures for updating text entries: an error, or a success with no data.
 */
namespace TextdataUpdateEntriesCallBackLib
{
    public delegate void OnError(IxdalorError err);
    public delegate void OnSuccess(); 
}
