/*
 * Holds the in-game HUD references and forwards UI button events to InGame.single and its car
 * input. A tutorial tip sets TimeManager.scale to 0, ClosePanel sets it back to 1, and the
 * scene-leaving buttons restore 1 before leaving. NextLevel chooses the scene from the level data
 * in Main. The setters format time, speed and score into text, and the displayed speed is smoothed
 * across frames in saveSpeed. The fades tween the blackForeground image's colour.
 */
using DG.Tweening;
using UnityEngine;
using GameDataEditor;
using UnityEngine.Events;
using UnityEngine.UI;

public class InGameUI : MonoBehaviour
{
    public UnityEngine.UI.Image blackForeground;           //漆黑的界面    
    public BalanceBar balanceBar;               //平衡条  
    public GameOver gameover;                   //游戏结束界面  
    public StuntInfoPanel showInfoPanel;        //动作加分面板  
    public BigInfoBar showBigInfo;
    public GameObject gameRunUi;     //游戏进行中UI  
    public NosBar nosBar;            //氮气条  

    public UnityEngine.UI.Text speedText;
    public UnityEngine.UI.Text scoretext;
    public UnityEngine.UI.Text timeText;
    public UnityEngine.UI.Text starText;
    public UnityEngine.UI.Text stuntText;
    public UnityEngine.UI.Text breakText;

    public GameObject breakBar;      //打砸模式平衡条  
    public GameObject stuntBar;      //表演模式平衡条

    public GameObject[] ctrls;

    //操作提示信息  
    public GameObject TutorialPanel;  //提示面板  
    public GameObject[] tips;         //提示信息  

    /// <summary>
    /// Index of the last tip shown; TouchPlanel closes the panel on a swipe only when this is 1.
    /// </summary>
    public int nowTip;

    public bool isInTutorial = false;

    public UnityEngine.UI.Slider sensitivityBar;

    /// <summary>
    /// Speed on display in km/h, moved toward the real speed on each call so the number does not
    /// jump.
    /// </summary>
    private float saveSpeed;

    private void Start()
    {
        // Every slider change is saved at once under "CtrlSensitivity".
        sensitivityBar.onValueChanged.AddListener(SensitivityChange);
    }

    /// <summary>  
    /// 激活游戏提示  
    /// </summary>  
    public void ShowTips(int index)
    {
        // TimeManager.scale stays at 0 until ClosePanel, BackGarage or ResetGame sets it back to
        // 1.
        isInTutorial = true;
        TimeManager.scale = 0;
        TutorialPanel.SetActive(true);
        // An index outside the array hides every tip without error.
        for (int i = 0; i < tips.Length; i++)
        {
            if (i == index)
            {
                tips[i].SetActive(true);
            }
            else
            {
                tips[i].SetActive(false);
            }
        }
        nowTip = index;
    }

    private void SensitivityChange(float svalue)
    {
        Debug.Log("SaveData");
        PlayerPrefs.SetFloat("CtrlSensitivity", svalue);
    }

    /// <summary>  
    /// 关闭游戏提示  
    /// </summary>  
    public void ClosePanel()
    {
        TimeManager.scale = 1;
        TutorialPanel.SetActive(false);
    }


    //===========按钮方法===========//  
    /// <summary>  
    /// 按钮返回队伍界面  
    /// </summary>  
    public void BackGarage()
    {
        TimeManager.scale = 1;
        ChangeScene.StartChange("Grage", 2);
    }

    /// <summary>  
    /// 开始下一关,简单写法  
    /// </summary>  
    public void NextLevel()
    {
        // The Tutorial scene always leads back to LevelSelect and resets the selected car to
        // "car1".
        if (Application.loadedLevelName == "Tutorial")
        {
            Main.Sington().nowCar = "car1";
            ChangeScene.StartChange("LevelSelect", 2);
            return;
        }
        if (Main.Sington().level != null)
        {
            GameDataEditor.GDELevelDataData level;
            // The next level is looked up by key, for example nowLevel 5 gives "level6"; a missing
            // key leaves level null and falls through to LevelSelect.
            Main.Sington().GetGameDate().TryGetCustom("level" + (Main.Sington().nowLevel + 1), out level);
            if (level != null)
            {
                // Only an unlocked level is loaded, and only while nowLevel is below 40; with
                // nowLevel 40 the player goes to LevelSelect even if "level41" exists.
                if (level.isUnlock && Main.Sington().nowLevel < 40)
                {
                    Debug.Log("changeto" + level.name);
                    // The index, name, scene and data are updated together so that all four
                    // describe the same level.
                    Main.Sington().nowLevel = Main.Sington().nowLevel + 1;
                    Main.Sington().levelName = level.name;
                    Main.Sington().sceneName = level.scene;
                    Main.Sington().level = level;
                    ChangeScene.StartChange("Loading", 2);
                    return;
                }
                else
                {
                    ChangeScene.StartChange("LevelSelect", 2);
                    return;
                }
            }
        }
        // Reached when there is no next level to go to.
        ChangeScene.StartChange("LevelSelect", 2);
    }

    /// <summary>
    /// Shows only the control layout at index and hides the others; an index out of range hides all
    /// of them.
    /// </summary>
    public void SetCtrl(int index)
    {
        for (int i = 0; i < ctrls.Length; i++)
        {
            if (index == i)
            {
                ctrls[i].SetActive(true);
            }
            else
            {
                ctrls[i].SetActive(false);
            }
        }
    }

    /// <summary>  
    /// 按钮重新尝试当前关卡  
    /// </summary>  
    public void ResetGame()
    {
        // Sets time back to 1 so that a reset made while a tip had it at 0 starts running.
        TimeManager.scale = 1;
        InGame.single.ResetGame();
    }

    /// <summary>  
    /// 隐藏游戏进行UI  
    /// </summary>  
    public void HideGameRun()
    {
        UITween.HideTween("GameRun");
    }

    /// <summary>  
    /// 游戏暂停  
    /// </summary>  
    public void PauseGame()
    {
        InGame.single.PauseGame();
        UITween.ShowTween("Pause");
        UITween.HideTween("GameRun");

    }

    /// <summary>  
    /// 游戏继续  
    /// </summary>  
    public void ContinueGame()
    {
        InGame.single.ContinueGame();
        UITween.ShowTween("GameRun");
        UITween.HideTween("Pause");
    }

    //===========按钮方法===========//  

    /// <summary>  
    /// 显示动作信息  
    /// </summary>  
    public void ShowBigInfo(string info, int looptimes, Color color, float delay)
    {
        showBigInfo.ShowInfo(info, looptimes, color, delay);
    }

    public void ShowInfo(string info, bool isdrif = false, bool isbalance = false)
    {

        showInfoPanel.AddNewInfo(info, isdrif, isbalance);

    }

    /// <summary>  
    /// 显示打砸界面  
    /// </summary>  
    public void ShowBreakMode()
    {
        // Hides only the stunt bar; the break bar keeps whatever state it has.
        stuntBar.SetActive(false);
    }

    /// <summary>  
    /// 显示表演界面  
    /// </summary>  
    public void ShowStuntMode()
    {
        breakBar.SetActive(false);
    }

    //===============淡入淡出===========//  

    /// <summary>  
    /// 淡入  
    /// </summary>  
    public void FadeToBlack(float delay=0)
    {
        // Starting from clear means a repeated call restarts the fade from transparent; delay
        // postpones the 0.5 s tween.
        blackForeground.enabled = true;
        blackForeground.color = Color.clear;
        blackForeground.DOColor(Color.black, 0.5f).SetEase(Ease.Linear).SetDelay(delay);
    }

    /// <summary>  
    /// 淡出  
    /// </summary>  
    public void FadeFromBlack()
    {
        blackForeground.enabled = true;
        blackForeground.color = Color.black;
        // On completion the image is disabled, so it stops drawing once it is transparent.
        blackForeground.DOColor(Color.clear, 0.5f).OnComplete(FadeFromBlackOver);
    }

    private void FadeFromBlackOver()
    {
        blackForeground.enabled = false;
    }
    //===============淡入淡出===========//  

    /// <summary>  
    /// 设置时间显示  
    /// </summary>  
    /// <param name="value">传入时间值</param>  
    public void SetTimeText(float value)
    {
        // The value is split into minutes, seconds and the fraction of a second times 60. For
        // example, 125.5 gives 2, 5 and 30, shown as "02:05:30".
        int minute = (int)(value / 60);
        int second = (int)(value - (minute * 60));
        int mse = (int)((value - (minute * 60) - second) * 60);
        timeText.text = minute.ToString("00") + ":" + second.ToString("00") + ":" + mse.ToString("00");
    }


    /// <summary>  
    /// 显示星星数  
    /// </summary>  
    public void SetStarText(int value)
    {
        starText.text = string.Empty+value;
    }

    public void SetStuntText(int value)
    {
        stuntText.text = string.Empty+value;
    }

    public void SetbreakText(int value)
    {
        breakText.text = string.Empty+value;
    }

    public void SetSpeedText(float speed)
    {
        // Multiplying by 3.6 turns m/s into km/h, and MoveTowards limits the change to 20 per
        // second. For example, going from 0 to 20 m/s (72 km/h) takes 3.6 s on screen.
        saveSpeed = Mathf.MoveTowards(saveSpeed, speed*3.6f, 20*Time.deltaTime);
        // The Chinese setting uses a Chinese label; other languages get "SPD:".
        if (LanguageCtrl.nowLanguage=="Cn")
        {
            speedText.text = "时速:" + (int) saveSpeed + "km/h";
        }
        else
        {
            speedText.text = "SPD:" + (int)saveSpeed + "km/h";
        }
        
    }

    public void SetScoreText(float score)
    {
        // Only the Chinese setting adds a label; other languages show just the number.
        if (LanguageCtrl.nowLanguage == "Cn")
        {
            scoretext.text = "分数:" + score;
        }
        else
        {
            scoretext.text = string.Empty+ score;
        }
        
    }

    public void SetNosValue(float value)
    {
        nosBar.SetValue(value);
    }

    /// <summary>
    /// Each Down/Up pair forwards one held button to the car input, press and release.
    /// </summary>
    public void BoostUp()
    {
        InGame.single.GetCarInput().BoostUp();
    }

    public void BoostDown()
    {
        InGame.single.GetCarInput().BoostDown();
    }

    public void BreakUp()
    {
        InGame.single.GetCarInput().BreakUp();
    }

    public void BreakDown()
    {
        InGame.single.GetCarInput().BreakDown();
    }

    public void OnDownDown()
    {
        InGame.single.GetCarInput().OnDownDown();
    }

    public void OnDownUp()
    {
        InGame.single.GetCarInput().OnDownUp();
    }

    public void OnUpDown()
    {
        InGame.single.GetCarInput().OnUpDown();
    }

    public void OnUpUp()
    {
        InGame.single.GetCarInput().OnUpUp();
    }

    public void BackSavePoint()
    {
        InGame.single.BackSavePoint();
    }

    /// <summary>
    /// Throttle is forwarded as a press/release pair, like the buttons above.
    /// </summary>
    public void OnThrottleDown()
    {
        InGame.single.GetCarInput().OnThrottleDown();
    }

    public void OnThrottleUp()
    {
        InGame.single.GetCarInput().OnThrottleUp();
    }


    public void Touchf()
    {
        Debug.Log("sadf");
    }

}
