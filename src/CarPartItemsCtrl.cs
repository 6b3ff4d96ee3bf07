/*
 * Builds and manages the scrolling list of CarPartItem entries for one part type. ReadItem
 * destroys old entries and reads every CarParts record from Game Data Editor. It instantiates
 * itemCopy for each record whose Typekey matches and lays the entries out in two columns. The
 * controller tracks one chosen and one equipped item and relays item messages upward to the
 * garage.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using GameDataEditor;

public class CarPartItemsCtrl : MonoBehaviour
{
	public GameObject itemCopy;
	public RectTransform page;
	public List<CarPartItem> itemList;
	public CarPartItem nowChooseItem;
	public CarPartItem nowEquipedItem;
	/// <summary>
	/// The type filter, replaced on each ReadItem call.
	/// </summary>
	public string key = "tyre";

		void Start ()
		{
		}

	/// <summary>
	/// Matches by record Key; if no item matches, nothing changes.
	/// </summary>
	public void SetEquip (GDECarPartsData data)
	{
		for (int i=0; i < itemList.Count; i++) {
						if (itemList [i].data.Key == data.Key) {
								FreashEquip (itemList [i]);
						}
				}
	}
		public void SetChoose (GDECarPartsData data)
		{
				for (int i=0; i < itemList.Count; i++) {
						if (itemList [i].data.Key == data.Key) {
								FreashChoose (itemList [i]);
						}
				}
		}

		//读取所有的项目
		public void ReadItem (string value)
		{
				for (int i=0; i < itemList.Count; i++) {
						Destroy (itemList [i].gameObject);
				}
				itemList.Clear ();
				key = value;

				Main.Sington ();
				
				List <string> allKeys;
		
				GDEDataManager.GetAllDataKeysBySchema ("CarParts", out allKeys);
		
				float rowCount = 0;
		
				for (int i =0; i < allKeys.Count; i++) {
						GDECarPartsData data;
						Main.Sington().GetGameDate().TryGetCustom (allKeys [i], out data);
			if (data.Typekey == key) {
								GameObject g = (GameObject)Instantiate (itemCopy);
								g.transform.parent = page;
								g.transform.localScale = Vector3.one;
								
								// rowCount grows by 0.5 per item, so its integer part is the row
								// and a fraction marks the right column. Items 0 to 3 land at
								// (73,-73), (201.18,-73), (73,-212) and (201.18,-212).
								int row = (int)rowCount;
								if (row == rowCount) {
										g.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (73, -73 - row * (139));
								} else {
										g.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (201.18f, -73 - row * (139));
								}
								g.GetComponent<CarPartItem> ().LoadData (data);
								
								itemList.Add (g.GetComponent<CarPartItem> ());
								rowCount += 0.5f;
						}
				}

				// Height is 163 per row of two, rounded up, so 5 items give 3 rows and a height of
				// 489.
				page.sizeDelta = new Vector2 (290f, 163 * Mathf.CeilToInt (itemList.Count / 2f));

				// The scroll offset is reset 0.1 s later through PositionFix.
				Invoke ("PositionFix", 0.1f);
		}
	    void PositionFix ()
		{
				page.anchoredPosition = Vector2.zero;
		}
	
	//滚动区域里解锁item
	private void OnBuy(CarPartItem item)
	{
		SendMessageUpwards("OnBuyToGarage",item,SendMessageOptions.RequireReceiver);
	}

	private void OnRealAABuy(CarPartItem item)
	{
		SendMessageUpwards("OnRealBuyToGarage",item,SendMessageOptions.RequireReceiver);
	}

	//滚动区域里装备item
	private void Equip(CarPartItem item)
	{
		// Equipping also makes the item the chosen one before the garage is told.
		FreashEquip (item);
		FreashChoose (item);
		SendMessageUpwards("GarageEquipItem",item,SendMessageOptions.RequireReceiver);
	}

	
	//滚动区域里选择item
	private void OnChoose (CarPartItem item)
		{
			
								FreashChoose (item);
								// Only the data record is passed up, unlike the other relays,
								// which pass the item.
								SendMessageUpwards ("OnChooseToGarage", item.data, SendMessageOptions.RequireReceiver);
		}
	
	void FreashEquip (CarPartItem item)
	{
				nowEquipedItem = item;
				// Every item is cleared first, so only one shows as equipped.
				for (int i=0; i < itemList.Count; i++) {
						itemList [i].SetIsEquiped (false);
				}
				item.SetIsEquiped (true);
				
		}
	
	void FreashChoose (CarPartItem item)
	{
				nowChooseItem = item;
				for (int i=0; i < itemList.Count; i++) {
						
						
			itemList [i].SetChoose (false);
								
						
				}
				// Unity's null check skips a null or destroyed item.
				if(nowChooseItem)
			nowChooseItem.SetChoose (true);

	}
}
