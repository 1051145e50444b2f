/*
 * Delegate signatures for the blacklist: an error, or a list of listed-user strings with an
 * IxdalorResult.
 */
using System.Collections.Generic;

namespace BlacklistCallBackLib
{
    public delegate void OnError(IxdalorError err);
    public delegate void OnSuccess(List<string> listedUsers, IxdalorResult result);
}
