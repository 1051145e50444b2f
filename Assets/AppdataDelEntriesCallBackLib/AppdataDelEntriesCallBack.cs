/*
 * Delegate signatures for deleting app data entries: an error, or a list of keys.
 */
using System.Collections.Generic;

namespace AppdataDelEntriesCallBackLib
{
    public delegate void OnError(IxdalorError err);
    public delegate void OnSuccess(List<string> keys);
}
