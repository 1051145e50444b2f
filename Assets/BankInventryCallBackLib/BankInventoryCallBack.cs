/*
 * Delegate signatures for bank inventory: an error, or one IxdalorItemData item.
 */
namespace BankInventryCallBackLib
{
    public delegate void OnError(IxdalorError err);
    public delegate void OnSuccess(IxdalorItemData item);
}
