/*
 * Parameterless delegate signature for the balance dialog being dismissed.
 */
namespace BalanceDialogCompleteCallBackLib
{
    public delegate void onDismiss();
}
