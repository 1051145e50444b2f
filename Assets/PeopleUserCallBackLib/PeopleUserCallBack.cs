/*
 * Delegate signatures for fetching one user: an error, or the IxdalorUser.
 */
namespace PeopleUserCallBackLib
{
    public delegate void OnError(IxdalorError err);
    public delegate void OnSuccess(IxdalorUser user); 
}
