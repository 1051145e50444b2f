/*
 * Delegate signatures for reading text entries: an error, or the list of IxdalorText entries.
 */
using System.Collections.Generic;

namespace TextdataGetEntriesCallBackLib
{
    public delegate void OnError(IxdalorError err);
    public delegate void OnSuccess(List<IxdalorText> entries); 
}
