/*
 * Drives the garage item buy bar. Awake stores the instance in the static single so other code can
 * reach it. SetRealBuy and SetWatchBuy switch between a paid purchase and unlocking by a rewarded
 * ad. In ad mode, Update checks the ad SDK every frame and shows either the watch button or the
 * "no ad" button. Clear removes button listeners, kills and zeroes the scale tweens of the buy and
 * equip panels, and resets the info text.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class GarageItemBarEx : MonoBehaviour
{
    public static GarageItemBarEx single;

    public Button coinButton;

    public Button moneyButton;

    public Button equipButton;

    public Button watchToUnlock;

    public Button noAdAvailble;

    public Text coinsText;

    public Text moneytext;

    public Text info;

    /// <summary>
    /// Set only by SetWatchBuy and cleared by SetRealBuy; while it is true, Update rechecks the ad
    /// state every frame.
    /// </summary>
    private bool iswatchAd;

    private void Awake()
    {
        single = this;
    }

    public void SetRealBuy()
    {
        moneyButton.gameObject.SetActive(true);
        watchToUnlock.gameObject.SetActive(false);
        noAdAvailble.gameObject.SetActive(false);
        iswatchAd = false;
    }

    public void SetWatchBuy()
    {
        moneyButton.gameObject.SetActive(false);
        watchToUnlock.gameObject.SetActive(false);
        // The watch button starts hidden here; Update swaps it in on the next frame if a rewarded
        // video is ready.
        noAdAvailble.gameObject.SetActive(true);
        iswatchAd = true;
    }

    private void Update()
    {
        if (iswatchAd)
        {
            if (ZallalinSDK.Instance().IsRewardUnityVideoAdReady())
            {
                watchToUnlock.gameObject.SetActive(true);
                noAdAvailble.gameObject.SetActive(false);
            }
            else
            {
                watchToUnlock.gameObject.SetActive(false);
                noAdAvailble.gameObject.SetActive(true);
            }

            
        }
    }

    public void Clear()
    {
        single.coinButton.onClick.RemoveAllListeners();
        single.moneyButton.onClick.RemoveAllListeners();
        single.equipButton.onClick.RemoveAllListeners();
        coinButton.transform.parent.DOKill();
        equipButton.transform.parent.DOKill();
        // Scale zero hides both panels, so they stay invisible until a tween or scale change
        // brings them back.
        coinButton.transform.parent.localScale = Vector3.zero;
        equipButton.transform.parent.localScale = Vector3.zero;
        UITween.SetTweenHide("ItemBuy");
        UITween.SetTweenHide("ItemEqip");
        info.text= "BUY NOW";
    }
}
