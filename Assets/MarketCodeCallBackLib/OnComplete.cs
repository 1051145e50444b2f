/*
 * Stores one delegate and passes it the integer market code unchanged; set the delegate before
 * calling GetMarketCode.
 */
namespace MarketCodeCallBackLib
{
	public class OnComplete
	{
		OnGetMarketCode onGetMarketCode;

		public OnComplete(){}		

		public
		void
		SetMarketCodeCallBack(OnGetMarketCode del)
		{	onGetMarketCode = del;
		}
		
		public
		void
		GetMarketCode(int market_code)
		{	onGetMarketCode(market_code);
		}
	}
}
