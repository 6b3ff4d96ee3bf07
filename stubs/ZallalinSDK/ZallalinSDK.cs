// Stand-in for the ad and billing SDK (ZallalinSDK): a plain stand-in. Billing always answers
// unpaid (the request is only recorded), no rewarded video is ever ready, interstitial requests
// are counted. Only a test may complete a purchase (CompletePendingPurchase); nothing in the game
// or the host calls it.
using System.Collections.Generic;
using UnityEngine;

public class ZallalinSDK : MonoBehaviour
{
    // Lives on a kept GameObject, so an engine reset (which destroys every object) drops it.
    static ZallalinSDK single;

    public static ZallalinSDK Instance()
    {
        if (single == null)
        {
            GameObject go = new GameObject("ZallalinSDK");
            DontDestroyOnLoad(go);
            single = go.AddComponent<ZallalinSDK>();
        }
        return single;
    }

    public bool isAdmobInterstitialOpen = true;
    public int priority;
    /// <summary>Every ShowInterstisialAdmob call.</summary>
    public int interstitialRequests;
    /// <summary>The billing keys asked for, in order.</summary>
    public readonly List<string> billRequests = new List<string>();

    ZallalinComponent buyer;

    public void BillItem(ZallalinComponent component, string key)
    {
        billRequests.Add(key);
        buyer = component;
    }

    public void WatchRewardUnityVideoAd(ZallalinComponent component)
    {
    }

    public bool IsRewardUnityVideoAdReady()
    {
        return false;
    }

    public void ShowInterstisialAdmob(string place)
    {
        interstitialRequests++;
    }

    public void change_priority(int value)
    {
        priority = value;
    }

    public void CloseAdMobeInterstitialAllTheTime()
    {
        isAdmobInterstitialOpen = false;
    }

    /// <summary>TEST ONLY: the last billing request is paid; BuySucceeded goes to its component.</summary>
    public bool CompletePendingPurchase()
    {
        ZallalinComponent c = buyer;
        buyer = null;
        if (c == null) return false;
        c.BuySucceeded();
        return true;
    }
}
