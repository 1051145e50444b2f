/*
 * Delegate signatures for logout: cancel or success, neither carrying any data.
 */
namespace LogoutCallBackLib
{
   public delegate void OnCancel();
   public delegate void OnSuccess();
}
