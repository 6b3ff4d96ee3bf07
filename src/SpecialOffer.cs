/*
 * A purchasable offer. ClickBuy bills key through ZallalinSDK; on success it grants AddCoin coins,
 * optionally stops interstitial ads, and destroys itself.
 */
using UnityEngine;

public class SpecialOffer : ZallalinComponent
{	
	
		public string key;
	
		public int AddCoin;
	
		public bool removeAd;
	
		public void ClickBuy ()
		{
				ZallalinSDK.Instance ().BillItem (this, key);
		}
	
		public override void
		BuySucceeded ()
		{
				Main.Sington().ChangeCoin (AddCoin);
				Debug.Log ("BuyOK");
				if (removeAd) {
						ZallalinSDK.Instance ().CloseAdMobeInterstitialAllTheTime ();
				}
				Destroy (gameObject);

		}
}
