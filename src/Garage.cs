/*
 * Runs the car garage screen: it loads every car record from the CarData schema into carDatas and
 * shows one car per page as a frozen preview model. The player can page between cars, buy locked
 * cars, and buy, preview and equip engine, nos, tyre and paint parts. nowPage is the shared index
 * that every method reads through carDatas[nowPage]. Purchases go through InfoWindowsCtrl dialogs,
 * whose yes button calls OnBuyNewCar, OnBuyNewItem or OnShop on this object by name. Those
 * callbacks change unlock flags and coins, then reload the view.
 */
using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;
using UnityEngine.UI;

public class Garage : ZallalinComponent
{
    /// <summary>
    /// Index of the last car, list.Count - 1; with five cars this is 4, and the pager runs from 1/5
    /// to 5/5.
    /// </summary>
    public int maxPage;
    /// <summary>
    /// Index into carDatas of the car on display; the stat, part and purchase methods all read
    /// carDatas[nowPage], so it must stay within 0..maxPage.
    /// </summary>
    public int nowPage;

    public UpdatePanel updatePanel;
    /// <summary>
    /// Filled in Start in the key order returned for the CarData schema, so a page number is a
    /// position in that order.
    /// </summary>
    public List<GDECarDataData> carDatas;
    //当前展示车辆
    public GameObject nowCar;
    /// <summary>
    /// Position and rotation at which LoadCar spawns each preview car.
    /// </summary>
    public Transform carMakerPoint;

    public Text pageText;
    public Text carName;
    public Text medal1st;
    public Text medal2st;
    public Text medal3st;
    public Text levelName;
    public AttributeBar speed;
    public AttributeBar stable;
    public AttributeBar nos;

    /// <summary>
    /// Part last passed to OnBuyToGarage or OnRealBuyToGarage; OnBuyNewItem reads it later, so it
    /// must still hold that part when the confirm dialog's yes is pressed.
    /// </summary>
    public CarPartItem nowBuyItem;

    public Text carneedcoins;
    public Text carneedMoney;

    public GameObject start;

    /// <summary>
    /// Builds carDatas, picks the starting page from the car saved in Main, then builds the view;
    /// LoadCar runs only after maxPage is set because it uses it for the pager and the arrows.
    /// </summary>
    void Start()
    {
        Main.Sington().ChangeCoin(0);

        nowPage = 0;
        carDatas = new List<GDECarDataData>();

        List<string> list;
        GDEDataManager.GetAllDataKeysBySchema("CarData", out list);


        for (int i = 0; i < list.Count; i++)
        {
            GDECarDataData data; Main.Sington().GetGameDate().TryGetCustom(list[i], out data);
            carDatas.Add(data);
            // If Main.nowCar matches no key, nowPage stays 0 and the first car is shown.
            if (list[i] == Main.Sington().nowCar)
            {
                nowPage = i;
            }
        }
        maxPage = list.Count - 1;

        LoadCar();

        // Starts the background music only when it is not already playing, so coming back to the
        // garage doesn't restart it.
        if (LANVOZASound.Single().isMusicOn && !AudioController.IsPlaying("Bg"))
        {
            LANVOZASound.Single().PlayMusic("Bg");
        }

        // Medal counts are loaded before they are written into the three labels.
        Main.Sington().LoadMedal();
        medal1st.text = "x" + Main.Sington().medal1st;
        medal2st.text = "x" + Main.Sington().medal2st;
        medal3st.text = "x" + Main.Sington().medal3st;
        levelName.text = LanguageCtrl.Sington().GetText("t_LevelName").Replace("*", Main.Sington().nowLevel.ToString());
        // Engine, nos and tyre item lists are read once by type here; paint lists belong to each
        // car and are re-read in LoadData.
        updatePanel.tyre.ReadItem("tyre");
        updatePanel.nos.ReadItem("nos");
        updatePanel.engine.ReadItem("engine");
        updatePanel.SetPage(0);
        LoadData();

    }

    /// <summary>
    /// Pushes the current car's fitted parts into the update panel, calling SetEquip and then
    /// SetChoose for each of the four slots. The paint list is re-read with the car's Key first,
    /// because each car has its own paint set.
    /// </summary>
    public void LoadData()
    {
        updatePanel.engine.SetEquip(carDatas[nowPage].nowEngine);
        updatePanel.nos.SetEquip(carDatas[nowPage].nowNosParts);
        updatePanel.tyre.SetEquip(carDatas[nowPage].nowTyre);
        updatePanel.carpaint.ReadItem(carDatas[nowPage].Key);
        updatePanel.carpaint.SetEquip(carDatas[nowPage].nowColor);
        updatePanel.engine.SetChoose(carDatas[nowPage].nowEngine);
        updatePanel.nos.SetChoose(carDatas[nowPage].nowNosParts);
        updatePanel.tyre.SetChoose(carDatas[nowPage].nowTyre);
        updatePanel.carpaint.SetChoose(carDatas[nowPage].nowColor);
    }

    public void Back()
    {
        ChangeScene.StartChange("LevelSelect", 2);
    }

    /// <summary>
    /// No bounds check here; LoadCar hides the Right control on the last page and the Left control
    /// on the first, and that is what keeps nowPage inside 0..maxPage.
    /// </summary>
    public void Right()
    {
        nowPage++;
        LoadCar();
    }

    public void Left()
    {
        nowPage--;
        LoadCar();
    }

    /// <summary>
    /// Loads the equipped tyre and paint textures from Resources by their stored paths and puts
    /// them on the preview car's wheel and body materials. This replaces any texture left by a
    /// preview in OnChooseToGarage.
    /// </summary>
    private void SetCarSkin()
    {
        //更换轮胎和车漆
        Texture tex = Resources.Load(carDatas[nowPage].nowTyre.tyrePath) as Texture;
        nowCar.GetComponent<CarInput>().wheelMaterial.SetTexture("_MainTex", tex);
        tex = Resources.Load(carDatas[nowPage].nowColor.texturePath) as Texture;
        nowCar.GetComponent<CarInput>().bodyMaterial.SetTexture("_MainTex", tex);
    }

    private void LoadCar()
    {
        // The pager is one-based: nowPage 2 with maxPage 4 shows 3/5.
        pageText.text = (nowPage + 1) + "/" + (maxPage + 1);

        if (nowPage == 0)
        {
            UITween.HideTween("Left");
        }
        else
        {
            UITween.ShowTween("Left");
        }
        if (nowPage == maxPage)
        {
            UITween.HideTween("Right");
        }
        else
        {
            UITween.ShowTween("Right");
        }

        // Only one preview car exists at a time; the old one is destroyed before the next is
        // spawned.
        if (nowCar != null)
        {
            Destroy(nowCar);
        }
        // The prefab path is Car/ followed by the record's Key, so each CarData key needs a
        // matching prefab under Resources/Car.
        nowCar = (GameObject)Instantiate(Resources.Load("Car/" + carDatas[nowPage].Key), carMakerPoint.position, carMakerPoint.rotation);


        // Driving and stunt scripts are switched off and X/Z position is frozen so the model
        // stands still on the display point.
        nowCar.GetComponent<CarInput>().enabled = false;
        nowCar.GetComponent<StuntCtrl>().enabled = false;
        nowCar.rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;

        // A locked car is tinted black, its coin and money prices and the buy button are shown,
        // and start is hidden; an unlocked car reverses each of these.
        if (!carDatas[nowPage].isunlock)
        {
            updatePanel.SetLock();
            nowCar.GetComponent<CarInput>().wheelMaterial.SetColor("_Color", Color.black);
            nowCar.GetComponent<CarInput>().bodyMaterial.SetColor("_Color", Color.black);

            carneedcoins.text = carDatas[nowPage].price + "";
            carneedMoney.text = "$" + carDatas[nowPage].needMoney;
            UITween.ShowTween("BuyButton");

            start.SetActive(false);
        }
        else
        {
            updatePanel.SetUnLock();
            nowCar.GetComponent<CarInput>().wheelMaterial.SetColor("_Color", Color.white);
            nowCar.GetComponent<CarInput>().bodyMaterial.SetColor("_Color", Color.white);
            UITween.SetTweenHide("BuyButton");

            start.SetActive(true);
        }
        // Paging also changes the selected car in Main, so leaving the garage keeps the last car
        // viewed.
        Main.Sington().nowCar = carDatas[nowPage].Key;
        // Order matters: LoadData and FreashUI need the new page, and SetCarSkin needs the new
        // nowCar instance.
        LoadData();
        FreashUI();

        SetCarSkin();
    }



    /// <summary>
    /// 真正购买接口
    /// </summary>
    public void OnRealBuy()
    {
        // Passes this component and the car's pay value to the SDK; the car is unlocked in
        // BuySucceeded, not here.
        ZallalinSDK.Instance().BillItem(this, carDatas[nowPage].pay);
    }
    //购买成功 以下某个或多个需要
    public override void BuySucceeded()
    {
        // Unlocks the current car without deducting coins, unlike OnBuyNewCar, then reloads so the
        // tint, buttons and panel update.
        LANVOZASound.Single().Play2DSound("Buy", 1, 1, 0, 0);
        carDatas[nowPage].isunlock = true;
        LoadCar();
    }

    #region 车辆配件
    /// <summary>
    /// Previews a part by working out two sets of totals: the equipped totals, and the totals with
    /// data swapped into its own slot. Both are passed to each attribute bar. Each total is base
    /// plus engine, nos and tyre, clamped to 20..100. With base speed 40, engine 20, nos 10 and
    /// tyre 10, current speed is 80; choosing an engine with speed 35 gives 95. A tyre also swaps
    /// the wheel texture, and paint changes only the body texture.
    /// </summary>
    void OnChooseToGarage(GDECarPartsData data)
    {
        int speed = (int)Mathf.Clamp(carDatas[nowPage].speed + carDatas[nowPage].nowEngine.speed + carDatas[nowPage].nowNosParts.speed + carDatas[nowPage].nowTyre.speed, 20, 100);
        int stabilize = (int)Mathf.Clamp(carDatas[nowPage].stabilize + carDatas[nowPage].nowEngine.stabilize + carDatas[nowPage].nowNosParts.stabilize + carDatas[nowPage].nowTyre.stabilize, 20, 100);
        int nos = (int)Mathf.Clamp(carDatas[nowPage].nos + carDatas[nowPage].nowEngine.nos + carDatas[nowPage].nowNosParts.nos + carDatas[nowPage].nowTyre.nos, 20, 100);
        Debug.Log(data.stabilize);

        // The slot is picked by Typekey for engine, nos and tyre, but paint is matched on type
        // further down.
        if (data.Typekey == "engine")
        {
            int newSpeed = (int)Mathf.Clamp(carDatas[nowPage].speed + data.speed + carDatas[nowPage].nowNosParts.speed + carDatas[nowPage].nowTyre.speed, 20, 100);
            int newStabilize = (int)Mathf.Clamp(carDatas[nowPage].stabilize + data.stabilize + carDatas[nowPage].nowNosParts.stabilize + carDatas[nowPage].nowTyre.stabilize, 20, 100);
            int newNos = (int)Mathf.Clamp(carDatas[nowPage].nos + data.nos + carDatas[nowPage].nowNosParts.nos + carDatas[nowPage].nowTyre.nos, 20, 100);
            this.speed.SetValue(speed, newSpeed, 1);
            this.stable.SetValue(stabilize, newStabilize, 1);
            this.nos.SetValue(nos, newNos, 1);
        }
        if (data.Typekey == "nos")
        {
            int newSpeed = (int)Mathf.Clamp(carDatas[nowPage].speed + carDatas[nowPage].nowEngine.speed + data.speed + carDatas[nowPage].nowTyre.speed, 20, 100);
            int newStabilize = (int)Mathf.Clamp(carDatas[nowPage].stabilize + carDatas[nowPage].nowEngine.stabilize + data.stabilize + carDatas[nowPage].nowTyre.stabilize, 20, 100);
            int newNos = (int)Mathf.Clamp(carDatas[nowPage].nos + carDatas[nowPage].nowEngine.nos + data.nos + carDatas[nowPage].nowTyre.nos, 20, 100);
            this.speed.SetValue(speed, newSpeed, 1);
            this.stable.SetValue(stabilize, newStabilize, 1);
            this.nos.SetValue(nos, newNos, 1);
        }
        if (data.Typekey == "tyre")
        {
            int newSpeed = (int)Mathf.Clamp(carDatas[nowPage].speed + carDatas[nowPage].nowEngine.speed + carDatas[nowPage].nowNosParts.speed + data.speed, 20, 100);
            int newStabilize = (int)Mathf.Clamp(carDatas[nowPage].stabilize + carDatas[nowPage].nowEngine.stabilize + carDatas[nowPage].nowNosParts.stabilize + data.stabilize, 20, 100);
            int newNos = (int)Mathf.Clamp(carDatas[nowPage].nos + carDatas[nowPage].nowEngine.nos + carDatas[nowPage].nowNosParts.nos + data.nos, 20, 100);
            this.speed.SetValue(speed, newSpeed, 1);
            this.stable.SetValue(stabilize, newStabilize, 1);
            this.nos.SetValue(nos, newNos, 1);
            //更换轮胎
            Texture tex = Resources.Load(data.tyrePath) as Texture;
            nowCar.GetComponent<CarInput>().wheelMaterial.SetTexture("_MainTex", tex);

        }
        if (data.type == "喷漆")
        {
            Texture tex = Resources.Load(data.texturePath) as Texture;
            nowCar.GetComponent<CarInput>().bodyMaterial.SetTexture("_MainTex", tex);

        }
    }

    /// <summary>
    /// Checks the part's medal requirement against the matching medal count, then checks coins; the
    /// first failure shows a message and returns. A needMedalType other than the three listed skips
    /// the medal check. A coin shortfall dialog's yes calls OnShop. When every check passes, a
    /// confirm dialog showing the price calls OnBuyNewItem on yes.
    /// </summary>
    void OnBuyToGarage(CarPartItem item)
    {
        nowBuyItem = item;

        //购买时检查需求 
        if (nowBuyItem.data.needMedalType == "金" && Main.Sington().medal1st < nowBuyItem.data.needMedal)
        {
            InfoWindowsCtrl.AddInfo(this.gameObject, LanguageCtrl.Sington().GetText("t23").Replace("*", nowBuyItem.data.needMedal.ToString()), string.Empty, true, string.Empty, true);
            return;
        }
        if (nowBuyItem.data.needMedalType == "银" && Main.Sington().medal2st < nowBuyItem.data.needMedal)
        {
            InfoWindowsCtrl.AddInfo(this.gameObject, LanguageCtrl.Sington().GetText("t24").Replace("*", nowBuyItem.data.needMedal.ToString()), string.Empty, true, string.Empty, true);
            return;
        }
        if (nowBuyItem.data.needMedalType == "铜" && Main.Sington().medal3st < nowBuyItem.data.needMedal)
        {
            InfoWindowsCtrl.AddInfo(this.gameObject,LanguageCtrl.Sington().GetText("t25").Replace("*",nowBuyItem.data.needMedal.ToString()), string.Empty, true, string.Empty, true);
            return;
        }
        if (Main.Sington().coins < nowBuyItem.data.price)
        {
            InfoWindowsCtrl.AddInfo(this.gameObject,LanguageCtrl.Sington().GetText("t26"),"OnShop");
            return;
        }

        // The * in the text is replaced by the price, just as the medal messages replace it with
        // the required count.
        InfoWindowsCtrl.AddInfo(this.gameObject,LanguageCtrl.Sington().GetText("t27").Replace("*",nowBuyItem.data.price.ToString()),"OnBuyNewItem");
    }

    //购买新车
    public void OnBuyCar()
    {
        // Same checks as OnBuyToGarage, but for the current car and with its own text keys;
        // success opens a confirm whose yes calls OnBuyNewCar.
        if (carDatas[nowPage].needMedalType == "金" && Main.Sington().medal1st < carDatas[nowPage].needMedal)
        {
            InfoWindowsCtrl.AddInfo(this.gameObject, LanguageCtrl.Sington().GetText("t28").Replace("*", carDatas[nowPage].needMedal.ToString()), string.Empty, true, string.Empty, true);
            return;
        }
        if (carDatas[nowPage].needMedalType == "银" && Main.Sington().medal2st < carDatas[nowPage].needMedal)
        {
            InfoWindowsCtrl.AddInfo(this.gameObject, LanguageCtrl.Sington().GetText("t29").Replace("*", carDatas[nowPage].needMedal.ToString()), string.Empty, true, string.Empty, true);
            return;
        }
        if (carDatas[nowPage].needMedalType == "铜" && Main.Sington().medal3st < carDatas[nowPage].needMedal)
        {
            InfoWindowsCtrl.AddInfo(this.gameObject, LanguageCtrl.Sington().GetText("t30").Replace("*", carDatas[nowPage].needMedal.ToString()), string.Empty, true, string.Empty, true);
            return;
        }
        if (Main.Sington().coins < carDatas[nowPage].price)
        {
            InfoWindowsCtrl.AddInfo(this.gameObject, LanguageCtrl.Sington().GetText("t26"), "OnShop");
            return;
        }

        InfoWindowsCtrl.AddInfo(this.gameObject, LanguageCtrl.Sington().GetText("t31").Replace("*",carDatas[nowPage].price.ToString()), "OnBuyNewCar");


    }

    /// <summary>
    /// Runs from the confirm dialog: unlocks the car, subtracts its price from the coins and
    /// rebuilds the view.
    /// </summary>
    void OnBuyNewCar()
    {
        LANVOZASound.Single().Play2DSound("Buy", 1, 1, 0, 0);
        carDatas[nowPage].isunlock = true;
        Main.Sington().ChangeCoin(-carDatas[nowPage].price);

        LoadCar();
    }

    public void OnShop()
    {
        ChangeScene.StartChange("Shop", 2);
    }

    /// <summary>
    /// Unlocks the part without taking coins, equips it and clears the item bar. If the part is
    /// paint and watchADUnlock is false, every CarParts record sharing its Typekey is also
    /// unlocked.
    /// </summary>
    void OnRealBuyToGarage(CarPartItem item)
    {
        //真实购买
        nowBuyItem = item;
        LANVOZASound.Single().Play2DSound("Buy", 1, 1, 0, 0);
        nowBuyItem.data.isunlock = true;
        if (nowBuyItem.data.type == "喷漆" && !nowBuyItem.data.watchADUnlock)
        {
            //解锁另外两件喷漆
            List<string> list;
            GDEDataManager.GetAllDataKeysBySchema("CarParts", out list);

            for (int i = 0; i < list.Count; i++)
            {

                GDECarPartsData d; Main.Sington().GetGameDate().TryGetCustom(list[i], out d);
                if (d.Typekey == nowBuyItem.data.Typekey)
                {
                    d.isunlock = true;
                }
            }
        }
        nowBuyItem.LoadData(nowBuyItem.data);
        GarageEquipItem(nowBuyItem);
        GarageItemBarEx.single.Clear();
    }

    /// <summary>
    /// Runs from the confirm dialog once OnBuyToGarage's checks have passed: unlocks and equips
    /// nowBuyItem, then deducts its price.
    /// </summary>
    void OnBuyNewItem()
    {
        LANVOZASound.Single().Play2DSound("Buy", 1, 1, 0, 0);
        nowBuyItem.data.isunlock = true;
        nowBuyItem.LoadData(nowBuyItem.data);
        GarageEquipItem(nowBuyItem);

        Main.Sington().ChangeCoin(-nowBuyItem.data.price);
        GarageItemBarEx.single.Clear();
    }

    /// <summary>
    /// Writes the part into the current car's slot matching its type, then refreshes the panel and
    /// calls OnChooseToGarage. Because the slot now holds that part, the current and new totals
    /// come out equal, and a tyre or paint texture is re-applied. A type matching none of the four
    /// leaves the car unchanged.
    /// </summary>
    void GarageEquipItem(CarPartItem item)
    {
        if (item.data.type == "发动机")
        {
            carDatas[nowPage].nowEngine = item.data;
            LANVOZASound.Single().Play2DSound("equip", 1, 1, 0, 0);
        }
        if (item.data.type == "加力装置")
        {
            carDatas[nowPage].nowNosParts = item.data;
            LANVOZASound.Single().Play2DSound("equip", 1, 1, 0, 0);
        }
        if (item.data.type == "轮胎")
        {
            carDatas[nowPage].nowTyre = item.data;
            LANVOZASound.Single().Play2DSound("equip", 1, 1, 0, 0);
        }
        if (item.data.type == "喷漆")
        {
            LANVOZASound.Single().Play2DSound("equip", 1, 1, 0, 0);
            carDatas[nowPage].nowColor = item.data;
        }
        LoadData();
        OnChooseToGarage(item.data);
    }

    public void StartGame()
    {
        ChangeScene.StartChange("Mode", 2);
    }
    /// <summary>
    /// tag 0是engine 1轮胎 2喷漆 3氮气
    /// </summary>
    void OnChangePageAtGarage(int nowtag)
    {
        // Switching tabs restores the equipped textures and stats, dropping any preview of an
        // unbought part.
        SetCarSkin();
        LoadData();
        FreashUI();
        GarageItemBarEx.single.Clear();

    }

    void FreashUI()
    {

        // Same clamped sums as OnChooseToGarage, but for the equipped parts only.
        int speed = (int)Mathf.Clamp(carDatas[nowPage].speed + carDatas[nowPage].nowEngine.speed + carDatas[nowPage].nowNosParts.speed + carDatas[nowPage].nowTyre.speed, 20, 100);
        int stabilize = (int)Mathf.Clamp(carDatas[nowPage].stabilize + carDatas[nowPage].nowEngine.stabilize + carDatas[nowPage].nowNosParts.stabilize + carDatas[nowPage].nowTyre.stabilize, 20, 100);
        int nos = (int)Mathf.Clamp(carDatas[nowPage].nos + carDatas[nowPage].nowEngine.nos + carDatas[nowPage].nowNosParts.nos + carDatas[nowPage].nowTyre.nos, 20, 100);


        this.speed.SetValue(speed, 0, 0);
        this.stable.SetValue(stabilize, 0, 0);
        this.nos.SetValue(nos, 0, 0);

        carName.text = carDatas[nowPage].name;
        // cnname replaces name only when the language is Cn.
        if (LanguageCtrl.nowLanguage == "Cn")
        {
            carName.text = carDatas[nowPage].cnname;
        }

    }


    #endregion
    // Update is called once per frame
    void Update()
    {
    }
}
