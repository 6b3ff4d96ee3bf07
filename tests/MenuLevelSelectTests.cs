/*
 * Checks the level-select scene built from the level records: one entry per level with its title,
 * mode text, score, medal and lock. It covers the no-ad message on a locked entry and Join
 * recording the chosen level before the garage loads. It also checks that shop offers go through
 * billing and add coins or remove ads only once the pending purchase completes. Finally, it checks
 * that the cover's remove-ads button turns grey and no longer leads to the shop once ads are
 * removed.
 */
using System.Linq;
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The level-select entries and Join; the shop's offers and the remove-ads button.
public class MenuLevelSelectTests
{
    [Fact]
    public void EachLevelHasAnEntryWithItsModeScoreMedalAndLockAndJoinRecordsTheLevel()
    {
        Play.Fresh();
        GDELevelDataData level1 = Play.Record<GDELevelDataData>("level1");
        level1.score = 320;
        level1.nowMedal = 2;
        // Level 2 is opened by hand, so its entry shows Join and no medal.
        Play.Record<GDELevelDataData>("level2").isUnlock = true;
        Play.Scene("LevelSelect");

        Assert.Equal(new[] { "level1", "level2", "level3", "level4" },
            Host.Find("Canvas/Page").transform.Cast<Transform>().Select(t => t.name));
        string e = "Canvas/Page/level1/";
        Assert.Equal("Level 1", Play.Text(e + "Title"));
        Assert.Equal("STUNTS MODE", Play.Text(e + "Target"));
        Assert.Equal("320", Play.Text(e + "UnlockPart/Score"));
        // Level 1's saved medal makes its medal image visible.
        Assert.True(Play.Find<Image>(e + "UnlockPart/Medal").enabled);
        Assert.False(Play.Shown(e + "LockPart"));
        e = "Canvas/Page/level2/";
        Assert.Equal("STUNTS Time Trial", Play.Text(e + "Target"));
        Assert.True(Play.Shown(e + "UnlockPart/Join"));
        Assert.False(Play.Find<Image>(e + "UnlockPart/Medal").enabled);
        e = "Canvas/Page/level3/";
        Assert.Equal("DESTROYING MODE", Play.Text(e + "Target"));
        Assert.False(Play.Shown(e + "UnlockPart"));
        // Locked level 3 needs 2 medals, and the text has two spaces before the number in both
        // languages.
        Assert.Equal("Require  2", Play.Text(e + "LockPart/NeedMadalinfo"));
        Assert.False(Play.Shown(e + "LockPart/ClickWatchAd"));

        // With no ad ready, the locked entry's button gives the connection message with only an OK
        // button.
        Play.Click(e + "LockPart/ClickNoAdAvailble");
        Assert.Equal("Please check you internet connection!", Menu.Said());
        Assert.False(Play.Shown(Menu.Dialog + "yes"));
        Play.Click(Menu.Dialog + "ok");
        Assert.Null(Menu.Said());

        Menu.Go("Canvas/Page/level2/UnlockPart/Join");
        Assert.Equal("Grage", Application.loadedLevelName);
        // Join stores level 2's record, number and scene on Main before the garage loads.
        Assert.Equal("限时特技", Main.Sington().level.levelType);
        Assert.Equal(2, Main.Sington().nowLevel);
        Assert.Equal("scene2", Main.Sington().sceneName);
        Assert.Equal("Level 2", Play.Text("Garage/Canvas/LevelName"));

        LanguageCtrl.nowLanguage = "Cn";
        Play.Scene("LevelSelect");
        // Reloading the scene under Cn renders the titles, mode texts and lock texts in Chinese.
        Assert.Equal("第3关", Play.Text("Canvas/Page/level3/Title"));
        Assert.Equal("路段破坏", Play.Text("Canvas/Page/level3/Target"));
        Assert.Equal("需要  2", Play.Text("Canvas/Page/level3/LockPart/NeedMadalinfo"));
        LanguageCtrl.nowLanguage = "En";
    }

    [Fact]
    public void ShopOffersGoToBillingAndOnlyAPaidOneAddsCoins()
    {
        Play.Fresh();
        Play.Scene("LevelSelect");
        Menu.Go("Canvas/Shop");
        Assert.Equal("Shop", Application.loadedLevelName);

        Play.Click("Canvas/Coins1000/ClickBuy");
        Engine.Run(1);
        Assert.Equal("coins1000", ZallalinSDK.Instance().billRequests.Last());
        // Sending the request to billing adds no coins and leaves the offer's button on screen.
        Assert.Equal(0, Main.Sington().coins);
        Assert.True(Play.Shown("Canvas/Coins1000/ClickBuy"));

        Assert.True(ZallalinSDK.Instance().CompletePendingPurchase());
        Engine.Frame();
        // Completing the purchase adds the 1000 coins and removes the offer.
        Assert.Equal(1000, Main.Sington().coins);
        Assert.Null(Host.Find("Canvas/Coins1000"));
        // Interstitial ads stay on after a coin purchase.
        Assert.True(ZallalinSDK.Instance().isAdmobInterstitialOpen);
    }

    [Fact]
    public void RemoveAdsGoesToTheShopWhileAdsAreOnAndIsGreyedOnceTheyAreRemoved()
    {
        Play.Fresh();
        Menu.Cover();
        Assert.Equal(Color.white, Play.Find<Image>("Canvas/Show/RemoveAdButton").color);
        Menu.Go("Canvas/Show/RemoveAdButton");
        Assert.Equal("Shop", Application.loadedLevelName);

        Play.Click("Canvas/RemoveAd/ClickBuy");
        // Ads stay on until the remove-ads purchase completes.
        Assert.True(ZallalinSDK.Instance().isAdmobInterstitialOpen);
        Assert.True(ZallalinSDK.Instance().CompletePendingPurchase());
        Engine.Frame();
        Assert.False(ZallalinSDK.Instance().isAdmobInterstitialOpen);
        Assert.Null(Host.Find("Canvas/RemoveAd"));

        // The shop has no way back: the cover is loaded as the game's scene change would.
        Play.Scene("Cover");
        // With ads removed, the cover's button is tinted grey and clicking it stays on Cover.
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1), Play.Find<Image>("Canvas/Show/RemoveAdButton").color);
        Menu.Go("Canvas/Show/RemoveAdButton");
        Assert.Equal("Cover", Application.loadedLevelName);
    }
}
