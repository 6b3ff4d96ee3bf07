using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Shop button that works only while the interstitial flag is on; otherwise it is greyed out at
/// start and ignores taps.
/// </summary>
public class RemoveAdButton : MonoBehaviour,IPointerUpHandler {
    // Use this for initialization
    void Start () {
        if (!ZallalinSDK.Instance().isAdmobInterstitialOpen)
        {
            GetComponent<UnityEngine.UI.Image>().color = new Color(0.5f, 0.5f, 0.5f, 1);
        }
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        if (ZallalinSDK.Instance().isAdmobInterstitialOpen)
        {
            // Normal time scale is restored before the scene change.
            TimeManager.scale = 1;
            ChangeScene.StartChange("Shop", 2);
        }
    }
}
