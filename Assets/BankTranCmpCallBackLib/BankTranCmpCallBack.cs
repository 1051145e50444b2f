/*
 * Delegate signatures for a bank transaction: an error, or the resulting IxdalorTransaction.
 */
namespace BankTranCmpCallBackLib
{
    public delegate void OnError(IxdalorError err);
    public delegate void OnSuccess(IxdalorTransaction transaction);
}
