/*
 * Delegate signatures for authorization: an error, or a verifier string on success.
 */
namespace AuthCallBackLib
{
    public delegate void OnError(IxdalorError err);
    public delegate void OnSuccess(string verifier);
}
