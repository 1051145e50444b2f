/*
 * Delegate signatures for updating app data entries: an error, or a list of keys.
 */
using System.Collections.Generic;

namespace AppdataUpdateEntriesCallBackLib
{
    public delegate void OnError(IxdalorError err);
    public delegate void OnSuccess(List<string> keys);
}
