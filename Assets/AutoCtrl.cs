/*
 * Connects store buttons to Android payments. The Node methods pass a product index to the Android
 * activity's Pay method while the store camera is on, and Success credits the matching coin
 * amount. One instance persists across scenes, and the other methods show or hide the store and
 * notice panels together with StoreUI.cam.
 */
using UnityEngine;
using System.Collections;

public class AutoCtrl : MonoBehaviour
{
		
		public StoreUI su;
		public static AutoCtrl ac;
		public GameObject storeUI;
		public GameObject changeInfo;
		
		/// <summary>
		/// Coin amounts indexed by product id, so Success with "1" adds 500.
		/// </summary>
		int[] getCoins={200,500,800};

		/// <summary>
		/// Ids "0" to "2" match getCoins positions, and nothing is sent unless the store camera is
		/// enabled.
		/// </summary>
		public void Node1 ()
		{
				if (StoreUI.cam.enabled) {
						Pay("0");
				}
		}

		public void Node2 ()
		{
				if (StoreUI.cam.enabled) {
						Pay("1");
				}
		}

		public void Node3 ()
		{
				if (StoreUI.cam.enabled) {
						Pay("2");
				}
		}

		void Awake ()
		{
				DontDestroyOnLoad (gameObject);
				// The first instance becomes ac, and any later one destroys its GameObject.
				if (ac==null) {
						ac=this;
				} else { 
						Destroy (gameObject);
				}
		}

		void Save ()
		{
		}

		public static void Pay (string id)
		{
				// Calls Pay on the current Android activity through the UnityPlayer class.
				AndroidJavaClass unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
				AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
				activity.Call ("Pay",id);
		}

		public IEnumerator ShowStore ()
		{
				StoreUI.cam.enabled = true;
				changeInfo.SetActiveRecursively(true);
				yield return new WaitForSeconds(8);
				changeInfo.SetActiveRecursively(false);
		}

		public void ToStore ()
		{
				StoreUI.cam.enabled = true;
				storeUI.SetActiveRecursively(true);
		}

		public void ClickToStore ()
		{
				StoreUI.cam.enabled = true;
				storeUI.SetActiveRecursively(true);
				changeInfo.SetActiveRecursively(false);
		}

		public void BackStore ()
		{
				StoreUI.cam.enabled = false;
				storeUI.SetActiveRecursively(false);
		}

		public void BackKick ()
		{
				StoreUI.cam.enabled = false;
				changeInfo.SetActiveRecursively(false);
		}

		public void Success (string i)
		{
				Debug.Log(i);

				int index;
				// Non-numeric or out-of-range ids such as "3" are logged and ignored.
				if (!int.TryParse(i, out index) || index < 0 || index >= getCoins.Length) {
						Debug.Log("Failed");
						return;
				}

				CritterEscape.PlayerPowerUpsPurchased+=getCoins[index];
				
				Debug.Log("Success");
				
				if (CritterEscape.CurrentMenu == "CustomizationMenu") CustomizationMenu.UpdateCurrencyCounter();
				su.st.Text = CritterEscape.PlayerPowerUps.ToString();
		}

		public void Failed (string i)
		{
				Debug.Log("Failed");
		}
	 
		public void QuitGame ()
		{
				Debug.Log("Unity Quit");
				// Quit is invoked by name after 5 seconds, so renaming it breaks this call.
				Invoke ("Quit", 5);
		}

		void Quit ()
		{
				Application.Quit ();
		}
}
