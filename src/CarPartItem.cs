/*
 * One entry in the garage's car-part list, built from a GDECarPartsData record. LoadData fills the
 * icon, price and button visibility, while SetIsEquiped and SetChoose toggle the equipped and
 * selection visuals. Clicks are reported to a parent with SendMessageUpwards. FreashBarData
 * rewires the shared GarageItemBarEx panel to this item's buy or equip actions. Purchases go
 * through ZallalinSDK, whose success callbacks finish the unlock.
 */
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;

public class CarPartItem : ZallalinComponent
{
	public GameObject outLine;
	public Image icon;
	public GameObject buyButton;
	public GameObject equipButton;
	public GameObject equiped;
	public Text cost;
	/// <summary>
	/// Changed only by SetIsEquiped, and only for unlocked parts.
	/// </summary>
	public bool isEquiped;
	public GDECarPartsData data;
	
	void Start()
	{
	}
	
	public void LoadData (GDECarPartsData readData)
	{
		data = readData;
		icon.sprite = Resources.Load<Sprite> (data.iconPath);
		cost.text = "" + data.price;
		// Resizes the Image to the loaded sprite's own pixel size.
		icon.SetNativeSize ();
		// Locked parts show buy and hide both equip markers. Unlocked parts show equip, and
		// SetIsEquiped later chooses between equip and equipped.
		if (data.isunlock) {
						buyButton.SetActive (false);
						equipButton.SetActive (true);
				} else {
						buyButton.SetActive (true);
						equipButton.SetActive (false);
			equiped.SetActive(false);
				}
	}
	
	public void SetIsEquiped (bool isok)
	{
		// Locked parts ignore the call, so isEquiped keeps its previous value.
		if (data.isunlock) {
						isEquiped = isok;
						if (isEquiped) {
								equipButton.SetActive (false);
				equiped.SetActive(true);
						}
						else{
				equipButton.SetActive (true);
				equiped.SetActive(false);
			}
				}
	}

		public void SetChoose (bool isChoose)
		{
				if (isChoose) {
			outLine.SetActive(true);
				}else{
			outLine.SetActive(false);
		}
		}
	
	public void OnItemBuy ()
	{
				// RequireReceiver makes Unity log an error if no ancestor handles the message.
				SendMessageUpwards ("OnBuy", this, SendMessageOptions.RequireReceiver);
		}

	public void OnItemRealBuy ()
		{
		ZallalinSDK.Instance().BillItem(this,data.moneykey);
	}

	public void OnItemWatchGet ()
	{
		ZallalinSDK.Instance ().WatchRewardUnityVideoAd (this);
	}

	public void OnNoAdAvailble ()
	{
		InfoWindowsCtrl.AddInfo (gameObject, "Please check you internet connection!", "",true,"",false);
	}

	/// <summary>
	/// Both SDK callbacks send OnRealAABuy, so the parent handles ad and paid unlocks the same way.
	/// </summary>
	public override void OnUnityVideoAdCompleted ()
	{
		// watch reward ok， unlock parts
		SendMessageUpwards ("OnRealAABuy", this, SendMessageOptions.RequireReceiver);
	}

	public override void BuySucceeded ()
	{
		// money buy ok， unlock parts
		SendMessageUpwards ("OnRealAABuy", this, SendMessageOptions.RequireReceiver);
		}
			
	public void OnItemChoose ()
	{
			
				SendMessageUpwards ("OnChoose", this, SendMessageOptions.RequireReceiver);

		// Refreshes the shared bar after the parent has processed the selection.
		FreashBarData ();
	}
	
	public void OnItemEquip ()
	{
				SendMessageUpwards ("Equip", this, SendMessageOptions.RequireReceiver);

		FreashBarData ();

	}
	public void FreashBarData()
	{
				
				// The bar is a single shared instance, so it is cleared before this item adds its
				// own listeners to it.
				GarageItemBarEx.single.Clear();

				if(!data.isunlock)
				{
			GarageItemBarEx.single.coinButton.onClick.AddListener(OnItemBuy);
			GarageItemBarEx.single.moneyButton.onClick.AddListener(OnItemRealBuy);
			GarageItemBarEx.single.watchToUnlock.onClick.AddListener(OnItemWatchGet);
			GarageItemBarEx.single.noAdAvailble.onClick.AddListener(OnNoAdAvailble);
			
			GarageItemBarEx.single.coinsText.text=""+data.price;
			GarageItemBarEx.single.moneytext.text="$"+data.needmoney;
			
			GarageItemBarEx.single.coinButton.transform.parent.transform.localScale=Vector3.one;
			
			// Parts of this one type get a dedicated info label; other types keep whatever text
			// the bar holds.
			if(data.type=="喷漆")
			{
				GarageItemBarEx.single.info.text="Unlock All Paints";
			}
			
			// watchADUnlock chooses between the video-reward and the money purchase layout.
			if(data.watchADUnlock){
				GarageItemBarEx.single.SetWatchBuy();
			}
			else{
				GarageItemBarEx.single.SetRealBuy();
			}
			UITween.ShowTween ("ItemBuy");
				}
		else if(!isEquiped){
			GarageItemBarEx.single.equipButton.onClick.AddListener(OnItemEquip);
			GarageItemBarEx.single.equipButton.transform.parent.transform.localScale=Vector3.one;
			UITween.ShowTween ("ItemEqip");
		}
	}
}
