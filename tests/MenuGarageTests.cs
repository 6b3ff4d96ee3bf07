/*
 * Drives the garage scene to check each car page, its stat bars, part tabs and lock state, and the
 * buying of parts and cars with medals, coins, real money and ads. Paths are built from G and Bar.
 * Item names the n-th cloned tile of a part tab, and Keys reads the record keys of all the tab's
 * CarPartItem tiles in order. Bars turns a bar's width into hundredths of 139 so stats compare as
 * whole numbers, and Choose waits a second after a click for the tweens to end.
 */
using System.Linq;
using GameDataEditor;
using UnityEngine;
using Xunit;

// The garage's cars, their stats and parts, buying parts and cars.
public class MenuGarageTests
{
    /// <summary>
    /// G is the root of the garage UI paths, and Bar is the panel holding the chosen part's buy and
    /// equip buttons.
    /// </summary>
    const string G = "Garage/Canvas/";
    const string Bar = G + "GarageItemBarEx/";
    /// <summary>
    /// Indexed by tab: the list's name inside Panel0 to Panel3.
    /// </summary>
    static readonly string[] Lists = { "engine", "tyre", "paint", "nos" };

    /// <summary>The n-th tile of a part tab (0 engine, 1 tyre, 2 paint, 3 nos).</summary>
    static string Item(int tab, int n)
    {
        // Tiles are counted from 1 after '#', so with keys id110 and id111, Item(0, 1) is id110
        // and Item(0, 2) is id111.
        return G + "UpdatePanel/Panel" + tab + "/" + Lists[tab] + "/Page/Item(Clone)#" + n;
    }

    static string[] Keys(int tab)
    {
        return Host.Find(G + "UpdatePanel/Panel" + tab).GetComponentsInChildren<CarPartItem>().Select(i => i.data.Key).ToArray();
    }

    /// <summary>A stat's two bars once their tween is over, in hundredths of the 139-wide bar.</summary>
    static int[] Bars(string stat)
    {
        AttributeBar bar = Play.Find<AttributeBar>(G + stat);
        // Example: a bar 83.4 wide gives round(83.4 / 1.39) = 60.
        return new[] { Mathf.RoundToInt(bar.bar.sizeDelta.x / 1.39f), Mathf.RoundToInt(bar.bar2.sizeDelta.x / 1.39f) };
    }

    /// <summary>
    /// Tab 0's button lies under FPage and the other tabs' buttons under BPage.
    /// </summary>
    static void Tab(int tab) { Play.Click(G + "UpdatePanel/" + (tab == 0 ? "FPage" : "BPage") + "/SetPage" + tab); }

    static void Choose(int tab, int n)
    {
        Play.Click(Item(tab, n));
        // A second after the click lets the bars' tweens finish before they are read.
        Engine.Run(1);
    }

    [Fact]
    public void CarsPageWithTheirNameClampedStatsLockAndPartLists()
    {
        Play.Fresh();
        GDECarDataData car1 = Play.Record<GDECarDataData>("car1");
        car1.speed = 99;
        car1.stabilize = 10;
        Menu.Garage();
        Engine.Run(1);
        Assert.Equal("1/3", Play.Text(G + "PageText"));
        Assert.Equal("Falcon", Play.Text(G + "CarName"));
        Assert.False(Play.Shown(G + "Left"));
        Assert.True(Play.Shown(G + "Right"));
        // The speed record was set to 99, yet the bar reads 100 and the second bar 0, so the shown
        // stat is clamped.
        Assert.Equal(new[] { 100, 0 }, Bars("Speed"));
        // A stabilize of 10 shows as 20 hundredths of the bar.
        Assert.Equal(20, Bars("Stable")[0]);
        Assert.Equal(45, Bars("Nos")[0]);

        Assert.Equal(new[] { "id110", "id111" }, Keys(0));
        // The first engine tile is equipped, so its equip button is hidden and only it has the
        // outline.
        Assert.True(Play.Shown(Item(0, 1) + "/Equiped"));
        Assert.False(Play.Shown(Item(0, 1) + "/OnItemEquip"));
        Assert.True(Play.Shown(Item(0, 1) + "/OutLine"));
        Assert.False(Play.Shown(Item(0, 2) + "/OutLine"));
        Assert.Equal("300", Play.Text(Item(0, 2) + "/BuyButton/Cost"));
        Tab(1);
        Assert.Equal(new[] { "id200", "id201" }, Keys(1));
        Tab(3);
        Assert.Equal(new[] { "id150", "id151" }, Keys(3));
        Tab(2);
        Assert.Equal(new[] { "id250", "id251", "id252" }, Keys(2));
        Assert.True(Play.Shown(Item(2, 1) + "/Equiped"));

        Play.Click(G + "Right");
        Engine.Run(1);
        Assert.Equal("2/3", Play.Text(G + "PageText"));
        Assert.Equal("Thunder", Play.Text(G + "CarName"));
        Assert.True(Play.Shown(G + "Left"));
        Assert.True(Play.Shown(G + "BuyButton/OnBuyCar"));
        Assert.Equal("800", Play.Text(G + "BuyButton/CarNeedCoins"));
        Assert.Equal("$1.99", Play.Text(G + "BuyButton/CarNeedMoney"));
        Assert.False(Play.Shown(G + "StartGame"));
        Tab(2);
        // On the locked second car, Tab(2) leaves Panel0 showing.
        Assert.True(Play.Shown(G + "UpdatePanel/Panel0"));

        // Cn is set only for this page change and reset right after, so the car name rendered
        // during the change comes out in Chinese.
        LanguageCtrl.nowLanguage = "Cn";
        Play.Click(G + "Right");
        Engine.Run(1);
        LanguageCtrl.nowLanguage = "En";
        Assert.Equal("3/3", Play.Text(G + "PageText"));
        Assert.Equal("新手", Play.Text(G + "CarName"));
        Assert.False(Play.Shown(G + "Right"));
        Assert.False(Play.Shown(G + "BuyButton"));
        // The third car has no buy button and shows StartGame.
        Assert.True(Play.Shown(G + "StartGame"));
        Tab(2);
        Assert.Equal(new[] { "id255", "id256" }, Keys(2));
    }

    [Fact]
    public void BuyingAPartChecksMedalsThenCoinsAndTooFewCoinsOffersTheShop()
    {
        Play.Fresh();
        // Medal 2 on level 1 lets the second engine pass its medal check, so the coin check is
        // what fails here.
        Play.Record<GDELevelDataData>("level1").nowMedal = 2;
        Menu.Garage();
        Choose(0, 2);
        // Choosing the second engine shows the present speed, 45, and the speed after buying, 60,
        // as the second bar.
        Assert.Equal(new[] { 45, 60 }, Bars("Speed"));
        Assert.Equal(new[] { 40, 45 }, Bars("Stable"));
        Assert.Equal("300", Play.Text(Bar + "ItemBuy/coinButton/CoinsText"));

        Play.Click(Bar + "ItemBuy/coinButton");
        Assert.Equal("Not enough coins. Go to the shop?", Menu.Said());
        // No closes the dialog and leaves the part unbought with its buy button.
        Play.Click(Menu.Dialog + "no");
        Assert.Null(Menu.Said());
        Assert.True(Play.Shown(Item(0, 2) + "/BuyButton"));

        Tab(1);
        Choose(1, 2);
        Play.Click(Bar + "ItemBuy/coinButton");
        // The second tyre asks for 2 bronze medals, which level 1's medal does not give, so only
        // an OK button is offered.
        Assert.Equal("You need 2 bronze medals to buy this part.", Menu.Said());
        Assert.True(Play.Shown(Menu.Dialog + "ok"));
        Assert.False(Play.Shown(Menu.Dialog + "yes"));
        Play.Click(Menu.Dialog + "ok");

        Tab(3);
        Choose(3, 2);
        Play.Click(Bar + "ItemBuy/coinButton");
        Assert.Equal("Not enough coins. Go to the shop?", Menu.Said());
        // Yes on the coin offer loads the shop.
        Menu.Go(Menu.Dialog + "yes");
        Assert.Equal("Shop", Application.loadedLevelName);
    }

    [Fact]
    public void ABoughtPartIsUnlockedEquippedPaidForAndKeptAfterARestart()
    {
        Play.Fresh();
        // Medal 1 is enough for the 300-coin engine, and 500 coins leave 200 after buying it.
        Play.Record<GDELevelDataData>("level1").nowMedal = 1;
        Main.Sington().ChangeCoin(500);
        Menu.Garage();
        Choose(0, 2);
        Play.Click(Bar + "ItemBuy/coinButton");
        Assert.Equal("Buy this part for 300 coins?", Menu.Said());
        Play.Click(Menu.Dialog + "yes");
        Assert.Equal(200, Main.Sington().coins);
        Assert.True(Play.Shown(Item(0, 2) + "/Equiped"));
        // The old engine now shows an equip button instead.
        Assert.True(Play.Shown(Item(0, 1) + "/OnItemEquip"));

        Play.Start();
        Menu.Garage();
        Engine.Run(1);
        Assert.Equal(200, Main.Sington().coins);
        Assert.True(Play.Shown(Item(0, 2) + "/Equiped"));
        // After the restart, the bought engine's speed of 60 is the main bar.
        Assert.Equal(60, Bars("Speed")[0]);

        Choose(0, 1);
        // Equipping the first engine again is also saved across the restart.
        Play.Click(Bar + "ItemEqip/equipButton");
        Play.Start();
        Menu.Garage();
        Assert.True(Play.Shown(Item(0, 1) + "/Equiped"));
        Assert.True(Play.Shown(Item(0, 2) + "/OnItemEquip"));
    }

    [Fact]
    public void BuyingACarChecksMedalsThenCoinsWhileRealMoneyAndAdsNeedTheSdk()
    {
        Play.Fresh();
        Menu.Garage();
        Play.Click(G + "Right");
        Play.Click(G + "BuyButton/OnBuyCar");
        // A fresh start has no medals, so the second car's coin purchase is refused.
        Assert.Equal("You need 1 bronze medals to buy this car.", Menu.Said());
        Play.Click(Menu.Dialog + "ok");
        Play.Click(G + "BuyButton/OnRealBuy");
        Engine.Run(1);
        // Real-money buying sends the car's key to billing, but with nothing paid yet StartGame
        // stays hidden.
        Assert.Equal("car2", ZallalinSDK.Instance().billRequests.Last());
        Assert.False(Play.Shown(G + "StartGame"));

        Play.Click(G + "Left");
        Tab(2);
        Choose(2, 3);
        // With no ad ready only noAdAvailble shows, and clicking it asks for a connection.
        Assert.True(Play.Shown(Bar + "ItemBuy/noAdAvailble"));
        Assert.False(Play.Shown(Bar + "ItemBuy/watchToUnlock"));
        Assert.False(Play.Shown(Bar + "ItemBuy/moneyButton"));
        Play.Click(Bar + "ItemBuy/noAdAvailble");
        Assert.Equal("Please check you internet connection!", Menu.Said());
        Play.Click(Menu.Dialog + "ok");
        Choose(2, 2);
        Play.Click(Bar + "ItemBuy/moneyButton");
        Engine.Run(1);
        // The paint's billing request uses paint_car1, and the tile keeps its buy button until
        // payment.
        Assert.Equal("paint_car1", ZallalinSDK.Instance().billRequests.Last());
        Assert.True(Play.Shown(Item(2, 2) + "/BuyButton"));
        Assert.Equal(0, Main.Sington().coins);

        // Paid: the paint and the others of this car are unlocked, and it is equipped.
        Assert.True(ZallalinSDK.Instance().CompletePendingPurchase());
        // One frame lets the garage apply the completed purchase.
        Engine.Frame();
        Assert.True(Play.Shown(Item(2, 2) + "/Equiped"));
        Assert.True(Play.Shown(Item(2, 3) + "/OnItemEquip"));

        // With medal 1 the car passes its medal check and fails on coins instead.
        Play.Record<GDELevelDataData>("level1").nowMedal = 1;
        Menu.Garage();
        Play.Click(G + "Right");
        Play.Click(G + "BuyButton/OnBuyCar");
        Assert.Equal("Not enough coins. Go to the shop?", Menu.Said());
        Play.Click(Menu.Dialog + "no");
        Main.Sington().ChangeCoin(1000);
        Play.Click(G + "BuyButton/OnBuyCar");
        Assert.Equal("Buy this car for 800 coins?", Menu.Said());
        Play.Click(Menu.Dialog + "yes");
        Engine.Run(1);
        // 1000 coins less 800 for the car leaves 200.
        Assert.Equal(200, Main.Sington().coins);
        Assert.False(Play.Shown(G + "BuyButton"));
        Assert.True(Play.Shown(G + "StartGame"));
        Assert.True(Play.Record<GDECarDataData>("car2").isunlock);

        Menu.Go(G + "Back");
        Assert.Equal("LevelSelect", Application.loadedLevelName);
    }
}
