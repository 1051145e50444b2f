/*
 * Draws an IMGUI balance button made of a clickable rect with currency-name, balance and coin-icon
 * elements laid over it, and keeps the layout and the displayed balance in static fields. A caller
 * sets drawRect and subdrawRect, calls specifyBaseRect to scale the child rects, then calls the
 * Android or iOS draw method on each GUI pass. The balance callbacks update valBalance, which both
 * draw methods show.
 */
using UnityEngine;
using System;
				    
// 全体のrectを取得するクラスを定義
public class IxdalorBalanceControl : MonoBehaviour
{
	
	public static Rect drawRect, subdrawRect;
	

	public static Rect currencyNamedrawRect, balancedrawRect, CoindrawRect;

	/// <summary>
	/// Shown until a balance arrives, and restored whenever a balance request fails.
	/// </summary>
	public static string valBalance = "--";
	
	public static string currencyName = "モバコイン";
	
	public static string koreaCurrencyName = "모바코인";
	
	public static int CoiniconSize = 42;
	public static int BalanceFontSize = 15;
	public static int BalanceAreaWidth = 60;
	public static int BalanceAreaHeight = 20;
	public static int BalanceBaseWidth = 138;
	
	
	void Awake ()
	{                
	}

	// Initializers
	private void
	init()
			{
	}
		    
		    
	
	public static bool
	AndroidBalanceButton()
	{
		// Returns true on the GUI pass in which the button is clicked; Android shows
		// koreaCurrencyName, while iOS shows currencyName.
		bool result = GUI.Button (drawRect, string.Empty);
        		
		GUI.TextArea( currencyNamedrawRect, koreaCurrencyName);
		
		GUI.TextField( balancedrawRect, valBalance);
		
		GUI.Label( CoindrawRect, string.Empty);

		return result;
	}
	
	public static bool
	iOSBalanceButton()
	{
		bool result = GUI.Button (drawRect, string.Empty);
		GUI.TextField ( currencyNamedrawRect, currencyName );
		GUI.TextField(balancedrawRect, valBalance);
		
		GUI.TextArea( CoindrawRect, string.Empty );
		return result;
	}
	
	
#region Util Functions
	public static void
	BalanceOnSuccess(string message)
	{
		// Keeps only the first comma field, so "250,x" shows 250.
		string[] result = message.Split(',');
		valBalance = result[0];
	}
	
	//onError代理先.
	public static void
	BalanceOnError (IxdalorError error)
	{
		valBalance = "--";
	}
	
	public static void specifyBaseRect()
	{
		// For a 276-wide subdrawRect the factor is 2, so the coin rect lands 180 across and 4 down
		// and is 84 square.
		float scalingFactor = subdrawRect.width/BalanceBaseWidth;
				
		currencyNamedrawRect = calcSubviewRect( subdrawRect, new Rect(-10, -5, 105, 35), scalingFactor );
		
		balancedrawRect = calcSubviewRect( subdrawRect, new Rect(12, 22, 75, 20), scalingFactor );

		CoindrawRect = calcSubviewRect( subdrawRect, new Rect( 90, 2, CoiniconSize, CoiniconSize), scalingFactor );
	}
	
	/*! @brief 表示中央位置にmain表示幅を計算
	* @param [in] Rect rect mainとして表示したい場所
	* @return mainとして表示する位置
	*/
	public static Rect 
	calcMainRect(Rect rect)
	{
		double winW = rect.width;
		double winH = rect.height;
		int calcW, calcH;
		
		// Fits the largest 3:1 rect: for 600x300, 900 > 600 gives 600x200, placed 50 below
		// drawRect.y, because the offsets are added to drawRect rather than to rect.
		if (winH * 3 > winW)
		{
			calcH = (int)Math.Floor( winW/3 );
			calcW = (int)Math.Floor( winW );
		}
		else
		{
			calcH = (int)Math.Floor( winH );
			calcW = (int)Math.Floor( winH*3 );
		}
		
		int rectY = (int)Math.Floor( (winH - calcH) / 2 );
		rectY += (int)drawRect.y;
		
		int rectX = (int)Math.Floor( (winW - calcW) / 2 );
		rectX += (int)drawRect.x;
		
		return new Rect( rectX, rectY, calcW, calcH );
	}
	
	public static Rect calcSubviewRect(Rect mainRect, Rect rect, float ratio)
	{
		return new Rect( mainRect.x + rect.x * ratio, mainRect.y + rect.y * ratio, rect.width * ratio, rect.height * ratio );
	}
	
	public static bool 
	checkValidRect(ref Rect rect)
	{
			
		// Minimum height is 6% of height in portrait or 10% of width in landscape, never under 50.
		// At 1280x720 that is 128, with minimum width 384; a smaller rect is grown to that size.
		float wSize = Screen.width;
		float hSize = Screen.height;
		int minH;
		if (wSize<hSize) 
		{
			minH = (int)Math.Floor(hSize * 0.06);
		}
		else
		{
			minH = (int)Math.Floor(wSize*0.1);
		}
		if ( minH<50 )
			minH = 50;
		
		int minW = minH * 3;
				
		if ( rect.width < minW )
			rect.width = minW;
		
		if ( rect.height < minH )
			rect.height = minH;
		
		// Returns true in every case; only the rect passed by ref changes.
		return true;
	}
	#endregion
}
