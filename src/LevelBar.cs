/*
 * Fills in one level's card from its GDELevelDataData record: picture, title, locked or unlocked
 * panel, medal, score and mode label. A locked card can offer a rewarded video. AddAd shows either
 * the watch button or a no-ad notice, and Update keeps polling until an ad is ready. When the ad
 * completes, the level is unlocked and the card is redrawn. Join copies the level into Main and
 * changes scene.
 */
using UnityEngine;
using GameDataEditor;
using UnityEngine.UI;

public class LevelBar : ZallalinComponent{
    public Image view;
    public Image lockView;
    public Image medal;
    public Image needMedal;
    public Image textbg;
    public GameObject lockPart;
    public GameObject unlockPart;
    public Text needMadalinfo;
    public Text target;
    public Text score;
    public Text title;
    public Sprite[] medals;
    public int nowLevel;
    public GDELevelDataData leveldata;

    public GameObject watchAdUnlockbutton;
    public GameObject noAdAvailble;
    /// <summary>
    /// Set by AddAd and cleared when the ad finishes; while it is true, Update polls for a ready
    /// ad.
    /// </summary>
    public bool showAd;
	// Use this for initialization
	void Start () {

	}
    public void AddAd()
    {
        showAd = true;
        if (ZallalinSDK.Instance().IsRewardUnityVideoAdReady())
        {
            watchAdUnlockbutton.SetActive(true);
            noAdAvailble.SetActive(false);
        }
        else
        {
            watchAdUnlockbutton.SetActive(false);
            noAdAvailble.SetActive(true);
        }
    }

    public void LoadData(GDELevelDataData data, int level)
    {
        leveldata = data;

        Sprite logo = Resources.Load<Sprite>(data.viewPath);

        // The title uses the name from its sixth character on, so the name must have at least five
        // characters or Substring throws.
        title.text = LanguageCtrl.Sington().GetText("t_LevelName").Replace("*",data.name.Substring(5));
        if (logo)
        {
            view.sprite = logo;
            lockView.sprite = logo;
        }

        if (data.isUnlock)
        {
            lockPart.SetActive(false);
            unlockPart.SetActive(true);
            score.text = string.Empty + data.score;
            // An unlocked card shows the score and the medals sprite at nowMedal; a score of 0
            // hides the medal.
            medal.sprite = medals[data.nowMedal];
            if (data.score == 0)
            {
                medal.enabled = false;
            }

        }
        else
        {
            medal.enabled = false;
            unlockPart.SetActive(false);
            lockPart.SetActive(true);
            needMadalinfo.text = LanguageCtrl.Sington().GetText("t_Require") + "  " + data.medalCount;
            // A level with medalCount 0 hides the requirement text, icon and backdrop.
            if (data.medalCount == 0)
            {
                needMadalinfo.text = string.Empty;
                needMedal.transform.localScale = Vector3.zero;
                textbg.transform.localScale = Vector3.zero;
            }
            // The three need-medal values pick medals entries 3, 2 and 1 in turn.
            if (data.needMedal == "金")
            {
                needMedal.sprite = medals[3];
            }
            if (data.needMedal == "银")
            {
                needMedal.sprite = medals[2];
            }
            if (data.needMedal == "铜")
            {
                needMedal.sprite = medals[1];
            }


        }
        if (data.levelType == "路段特技")
        {
            target.text = "STUNTS MODE";
        }
        if (data.levelType == "限时特技")
        {
            target.text = "STUNTS Time Trial";
        }
        if (data.levelType == "路段破坏")
        {
            target.text = "DESTROYING MODE";
        }
        if (data.levelType == "限时破坏")
        {
            target.text = "DESTROYING Time Trial";
        }

        // In Cn the raw levelType text replaces the English label.
        if (LanguageCtrl.nowLanguage == "Cn")
        {
            target.text = data.levelType;
        }

        nowLevel = level;
    }

    void Update()
    {
        // Only swaps from the no-ad notice to the watch button, never back.
        if (showAd && noAdAvailble.activeSelf && ZallalinSDK.Instance().IsRewardUnityVideoAdReady())
        {
            watchAdUnlockbutton.SetActive(true);
            noAdAvailble.SetActive(false);
        }
    }

    public void ClickWatchAd()
    {
        ZallalinSDK.Instance().WatchRewardUnityVideoAd(this);
    }

    /// <summary>
    /// Unlocks the level, redraws the card with the stored record and level number, and stops the
    /// polling in Update.
    /// </summary>
    public override void OnUnityVideoAdCompleted()
    {
        watchAdUnlockbutton.SetActive(false);
        noAdAvailble.SetActive(false);
        leveldata.isUnlock = true;
        LoadData(leveldata,nowLevel);
        showAd = false;

    }
    public void ClickNoAdAvailble()
    {
       InfoWindowsCtrl.AddInfo(this.gameObject, "Please check you internet connection!",string.Empty,true);
    }

	public void Join()
    {
        // Copies the record, level number, scene and name into Main before the scene change, for
        // the next scene to read.
        Main.Sington().level = leveldata; 
        Main.Sington().nowLevel = nowLevel;
        Main.Sington().sceneName = leveldata.scene;
        Main.Sington().levelName = leveldata.name;
        ChangeScene.StartChange("Grage", 2);
    }
}
