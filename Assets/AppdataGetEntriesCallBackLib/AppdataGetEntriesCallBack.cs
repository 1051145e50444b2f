/*
 * Delegate signatures for reading app data entries: an error, or a key-to-value dictionary.
 */
using System.Collections.Generic;

namespace AppdataGetEntriesCallBackLib
{
    public delegate void OnError(IxdalorError err);
    public delegate void OnSuccess(Dictionary<string, string> entries);
}
