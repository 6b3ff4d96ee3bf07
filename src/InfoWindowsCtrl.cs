/*
 * Shows a modal message dialog and relays its button presses back as named messages. AddInfo keeps
 * at most one dialog alive through the static field. It instantiates the Dialog prefab under the
 * FWindow object and stores the target and the method names. OnYes and OnNo then call SendMessage
 * on that target and destroy the dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoWindowsCtrl : MonoBehaviour {
    static InfoWindowsCtrl sington;
	public Text info;
    public Transform body;
    public GameObject messTarget;
    public string messFunction;
    public string noFunction;

    public GameObject ok;
    public GameObject yes;
    public GameObject no;
    public GameObject buytip;



    public void OnYes()
    {
        messTarget.SendMessage(messFunction);
        Destroy(this.gameObject);
    }

    public void OnNo()
    {
        // An empty no method means the no button only closes the dialog.
        if (noFunction != string.Empty)
        {
            messTarget.SendMessage(noFunction);
        }

        Destroy(this.gameObject);
    }

    /// <summary>
    /// function 是一个带检测按键的回调
    /// </summary>
    public static void AddInfo(GameObject target, string info, string yesFunction = "",bool isTip = false ,string nofunction = "" ,bool showTip = false)
    {
        // Opening a new dialog destroys any one still open.
        if (sington != null)
        {
            Destroy(sington.gameObject);
        }

        sington = ((GameObject)Instantiate(Resources.Load("Dialog"))).GetComponent<InfoWindowsCtrl>();
        sington.transform.parent = GameObject.Find("FWindow").transform;
        sington.transform.localScale = Vector3.one;
        sington.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        sington.info.text = info;
        sington.messTarget = target;
        sington.messFunction = yesFunction;
        sington.noFunction = nofunction;
        // Tip mode shows only the ok button; otherwise yes and no are shown. Buttons are hidden by
        // zero scale rather than by deactivating them.
        if (isTip)
        {
            sington.ok.transform.localScale = Vector3.one;
            sington.yes.transform.localScale = Vector3.zero;
            sington.no.transform.localScale = Vector3.zero;
        }
        else
        {
            sington.ok.transform.localScale = Vector3.zero;
            sington.yes.transform.localScale = Vector3.one;
            sington.no.transform.localScale = Vector3.one;
        }

        // buytip is only ever switched on here; when showTip is false it keeps the prefab's state.
        if (showTip)
        {
            sington.buytip.SetActive(true);
        }

       

    }
}
