/*
 * Parameterless delegate signature for a dialog being dismissed.
 */
namespace DialogCompleteCallBackLib
{
    public delegate void onDismiss();
}
