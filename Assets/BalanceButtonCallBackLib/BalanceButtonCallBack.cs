/*
 * Delegate signatures for the balance button: an error, or an item string.
 */
namespace BalanceButtonCallBackLib
{
    public delegate void OnError(IxdalorError err);
    public delegate void OnSuccess(string item);
}
