/*
 * Delegate signatures for login cancel, error, completion with a user id, and login required.
 */
namespace AddLoginCallBackLib
{
    public delegate void onCancel();
    public delegate void onError(IxdalorError err);
    public delegate void onLoginComplete(string userid);
    public delegate void onLoginRequired();
}
