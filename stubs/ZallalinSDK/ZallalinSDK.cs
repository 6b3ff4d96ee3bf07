// Stand-in for the ad and billing SDK (ZallalinSDK): a plain stand-in. Billing always answers
// unpaid (the request is only recorded), no rewarded video is ever ready, interstitial requests
// are counted. Only a test may complete a purchase or a video (CompletePendingPurchase /
// CompletePendingVideo); nothing in the game or the host calls them.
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
    /// <summary>The calls made while interstitials were on.</summary>
    public int interstitialsShown;
    /// <summary>The billing keys asked for, in order.</summary>
    public readonly List<string> billRequests = new List<string>();
    public int videoRequests;

    ZallalinComponent buyer;
    ZallalinComponent viewer;

    public void BillItem(ZallalinComponent component, string key)
    {
        billRequests.Add(key);
        buyer = component;
    }

    public void WatchRewardUnityVideoAd(ZallalinComponent component)
    {
        videoRequests++;
        viewer = component;
    }

    public bool IsRewardUnityVideoAdReady()
    {
        return false;
    }

    public void ShowInterstisialAdmob(string place)
    {
        interstitialRequests++;
        if (isAdmobInterstitialOpen) interstitialsShown++;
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

    /// <summary>TEST ONLY: the last requested video is watched; OnUnityVideoAdCompleted goes to its component.</summary>
    public bool CompletePendingVideo()
    {
        ZallalinComponent c = viewer;
        viewer = null;
        if (c == null) return false;
        c.OnUnityVideoAdCompleted();
        return true;
    }
}
