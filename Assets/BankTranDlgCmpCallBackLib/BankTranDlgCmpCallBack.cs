/*
 * Delegate signatures for the bank transaction dialog: a cancel with no data, an error, or a
 * transaction.
 */
namespace BankTranDlgCmpCallBackLib
{
    public delegate void OnCancel();
    public delegate void OnError(IxdalorError err);
    public delegate void OnSuccess(IxdalorTransaction transaction);
}
