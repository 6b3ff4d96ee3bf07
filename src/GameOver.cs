/*
 * Runs the end-of-level results screen. StartGameOver spawns a preview of the current car, swaps
 * the UI panels, and starts DOTween animations that count the time, star and other counters up
 * from zero. While isStart is set, Update copies those animated values into the on-screen texts.
 * The same call counts how many of the three targets were met, uses that count to pick the medal
 * sprite, saves the level's best medal and score, and checks whether the next level's medal
 * requirement is now satisfied. When the last counter finishes, Over calls ShowMedal, which plays
 * the medal animation and shows the buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using ZenmerexGames.Rateme;
using DG.Tweening;
using GameDataEditor;

public class GameOver : MonoBehaviour {

   
    public Sprite breakImage;
    public Sprite otherImage;
    public Sprite[] medalsImage;
    public Image Scoreboard;
    public Image other;
    public Image medal;
    public Transform carParent;
    public GameObject[] list;

    public Text[] selfTextList;
    public Text[] targetTextList;
    public Transform[] yess;

    public Text score;
    public Text coin;

    public float saveTime;
    public int saveStar;
    public int saveOther;

    bool isStart;

    /// <summary>
    /// Pitch for the next target tick sound. Each Yes call raises it by 0.1, and StartGameOver does
    /// not reset it.
    /// </summary>
    float nowPitch = 1;
	// Use this for initialization
	void Start () {
	
	}

    /// <summary>
    /// medalsImage needs at least four sprites because nowMedal can reach 3. yess, selfTextList and
    /// targetTextList each need three entries, and list needs at least as many entries as
    /// targetTextList.
    /// </summary>
    public void StartGameOver(float nowTime,float needTime,int nowStar,int needStar,int otherpoint,int needOtherpoint,int scores,int coins,bool isStunt=true)
    {
        GameObject car = (GameObject)Instantiate(Resources.Load("Car/"+Main.Sington().nowCar));
        car.transform.SetParent(carParent);
        // Shifts the car by the negative of its CENTER child's local offset so that CENTER sits
        // exactly on carParent's origin.
        car.transform.localPosition = Vector3.zero-car.transform.FindChild("CENTER").localPosition;
        car.transform.localEulerAngles = Vector3.zero;
        car.transform.localScale = Vector3.one;
        car.GetComponent<CarInput>().DestoryAll();

        UITween.HideTween("GameRun");
        UITween.ShowTween("GameOver");
        UITween.SetTweenHide("GameOverButton");
        UITween.SetTweenHide("GameOverButton2");
        isStart = true;
        UITween.ShowTween("CarIn");
        Invoke("Break", 0.55f);
        LANVOZASound.Single().Play2DSound("ScoreLoop", 1, 1, 1);

        // The counters restart at zero so each tween counts up from nothing to the run's value.
        saveTime = 0;
        saveStar = 0;
        saveOther = 0;

        score.text = scores.ToString();
        coin.text = coins.ToString();

        // The counters run one after another. Time goes from 1s to 2s, stars from 2s to 3s, and
        // the other counter from 3s to 4s, when Over fires.
        DOTween.To(()=>saveTime,x=>saveTime=x,nowTime,1).SetEase(Ease.Linear).SetDelay(1);
        DOTween.To(()=>saveStar,x=>saveStar=x,nowStar,1).SetEase(Ease.Linear).SetDelay(2);
        DOTween.To(()=>saveOther, x => saveOther = x, otherpoint, 1).SetEase(Ease.Linear).SetDelay(3).OnComplete(Over);


        bool[] islist=new bool[3];
        // Number of targets met, from 0 to 3. It is used directly as the index into medalsImage.
        int nowMedal=0;
        if (nowTime <= needTime)
        {
            islist[0] = true;
            nowMedal++;
            // A delay of 2 makes the check mark pop just as the time counter finishes. The star
            // and other marks use 3 and 4 to match their counters.
            yess[0].DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack).SetDelay(2).OnComplete(Yes);
        }
        else
        {
            islist[0] = false;
        }
        if (nowStar >= needStar)
        {
            islist[1] = true;
            nowMedal++;
            yess[1].DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack).SetDelay(3).OnComplete(Yes);
        }
        else
        {
            islist[1] = false;
        }
        if (otherpoint >= needOtherpoint)
        {
            islist[2] = true; 
            nowMedal++;
            yess[2].DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack).SetDelay(4).OnComplete(Yes);
        }
        else
        {
            islist[2] = false;
        }
        Main.Sington().ChangeCoin(coins);
        if (Main.Sington().level != null)
        {
            // Only raises the stored medal and score, so a worse run never overwrites the level's
            // best.
            if(Main.Sington().level.nowMedal <= nowMedal)
            {
                Main.Sington().level.nowMedal = nowMedal;
            }
            if (Main.Sington().level.score <= scores)
            {
                Main.Sington().level.score=scores;
            }
            GameDataEditor.GDELevelDataData nowdata;
            // Looks up the data for the level after the current one to decide whether that level
            // unlocks.
            Main.Sington().GetGameDate().TryGetCustom("level" + (Main.Sington().nowLevel + 1), out nowdata);
            if (nowdata != null)
            {
                Main.Sington().LoadMedal();
                bool isUnlock = false;
                // Each of the three medal-type strings is compared against its matching medal
                // total. The level unlocks when its medalCount is at most that total.
                if (nowdata.needMedal == "金" && nowdata.medalCount <= Main.Sington().medal1st)
                {
                    isUnlock = true;
                }
                if (nowdata.needMedal == "银" && nowdata.medalCount <= Main.Sington().medal2st)
                {
                    isUnlock = true;
                }
                if (nowdata.needMedal == "铜" && nowdata.medalCount <= Main.Sington().medal3st)
                {
                    isUnlock = true;
                }
                if (isUnlock)
                {
                    Debug.Log("unlock" + nowdata.name);
                    nowdata.isUnlock= true;
                }
            }
        }
        medal.sprite = medalsImage[nowMedal];
        if (isStunt == false)
        {
            other.sprite = otherImage;            
        }
      
        targetTextList[0].text =GetTimeText( needTime);
        targetTextList[1].text = "x" + needStar;
        targetTextList[2].text = "x" + needOtherpoint;

        for (int i = 0; i < targetTextList.Length; i++)
        {
            list[i].GetComponent<CanvasGroup>().alpha = 0;
            // Item i fades in over 2 seconds starting at 1+i seconds, so each row appears as its
            // counter begins.
            list[i].GetComponent<CanvasGroup>().DOFade(1, 2).SetDelay(1+i*1).SetEase(Ease.OutExpo);
            // A loop count of -1 makes the outline colour pulse back and forth indefinitely.
            targetTextList[i].GetComponent<Outline>().DOColor(new Color(0.4f, 0.48f, 0f), 0.5f).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo);
        }


    }
    void ShowMedal()
    {
        LANVOZASound.Single().Play2DSound("HitScoreBoard", 1, 1, 1);
        LANVOZASound.Single().Play2DSound("GameOverGita", 1, 1, 0);
        Sequence sequence = DOTween.Sequence();
        // The medal starts at ten times its size so the sequence below can slam it down to normal
        // scale.
        medal.transform.localScale = Vector3.one * 10;
        sequence.Append(medal.DOFade(1, 0).SetDelay(0.8F).SetEase(Ease.OutExpo));
        sequence.Append(medal.transform.DOScale(Vector3.one, 0.2f).SetEase(Ease.OutExpo));
        sequence.Append(medal.transform.DOShakePosition(0.5f, Vector3.one * 10));
        // The idle pulse starts at 1.6s, just after the sequence's 0.8 + 0.2 + 0.5 = 1.5s has
        // elapsed.
        medal.transform.DOScale(Vector3.one * 1.1f, 0.5f).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo).SetDelay(1.6f);
        // The counters are copied once more with their final values, then the copy stops.
        Update();
        isStart = false;

        UITween.ShowTween("GameOverButton");

       
        // After one second the level is reported to RatemeLevelHandler. The second button appears
        // only in that call's callback.
        DOVirtual.DelayedCall(1, delegate
        {
            RatemeLevelHandler.GetInstance().CompleteLevel(Main.Sington().nowLevel.ToString(), delegate
            {
                UITween.ShowTween("GameOverButton2");
            });
        });

        
    }
    void Yes()
    {
        LANVOZASound.Single().Play2DSound("ToNeedTarget", 1, nowPitch, 0);
        nowPitch += 0.1f;
    }
    /// <summary>
    /// Runs when the third counter tween completes. It stops the ScoreLoop sound that StartGameOver
    /// started.
    /// </summary>
    void Over()
    {
        ShowMedal();
        AudioController.Stop("ScoreLoop");
    }
    public string GetTimeText(float value)
    {
        // Example: 75.5 gives minute 1 and second 15. The third field is the leftover fraction
        // times 60, so 0.5 × 60 = 30, and the result is "01:15:30".
        int minute = (int)(value / 60);
        int second = (int)(value - ( minute * 60));
        int mse = (int)((value - (minute * 60) - second) * 60);
        return minute.ToString("00") + ":" + second.ToString("00") + ":" + mse.ToString("00");
    }
    void Break()
    {
    }

	// Update is called once per frame
	void Update () {
	    if(isStart){
	        selfTextList[0].text = GetTimeText(saveTime);
            selfTextList[1].text ="x"+saveStar;
	        selfTextList[2].text = "x" + saveOther;
	    }
	
	}
}
