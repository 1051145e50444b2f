/*
 * Delegate signature that receives the market code as an int.
 */
namespace MarketCodeCallBackLib
{
   public delegate void OnGetMarketCode(int market_code);
}
