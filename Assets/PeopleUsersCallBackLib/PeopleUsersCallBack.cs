/*
 * Delegate signatures used by the people-users OnComplete: an error, or users with a paging
 * result.
 */
using System.Collections.Generic;

namespace PeopleUsersCallBackLib
{
    public delegate void OnError(IxdalorError err);
    public delegate void OnSuccess(List<IxdalorUser> users, IxdalorResult result);
}
