/*
 * Controls one level while it is being played. Awake stores the instance in the static single
 * field, loads the level and the car, and places the car at the start point. Every frame, Update
 * drives the camera, tracks tilt and drift scoring, advances the timer, handles the car being
 * outside bounds, refreshes the HUD and shows or hides road items by distance. Other objects
 * report events through the public methods, such as stunts, destroyed items, stars, save points
 * and resets. Finish or TimeUp sets the state to Over and fades out, and two seconds later
 * ShowGameOver passes mode-specific results to the GameOver screen.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using GameDataEditor;

public class InGame : MonoBehaviour {

    public bool isEditorLevel = false;
  
    public enum GameMode
    {
        StuntMode,
            //特技模式
        BreakMode,
            //破坏模式
        TimeStuntMode,
            //限时特技
        TimeBrakMode
            //限时破坏
    }
    public enum GameState
    {
        Run,
            //游戏中
        Start,
            //开始动画时候
        Pause,
            //游戏暂停
        Over,
            //游戏结束
    }
    public float needTime;
    public int needStar;
    public int needOther;
    public GameMode gameMode=GameMode.StuntMode;
    public GameState gameState=GameState.Run;
    public InGameUI ui;
    public CarInput car;
    public SmoothFollow followCamera;
    /// <summary>
    /// Set in Awake. It holds the most recently awakened instance.
    /// </summary>
    public static InGame single;
    public RoadTrigger nowRoadTrigger;
    public int roadTriggerCount;
    public int score;
    public int destoryPoint;
    public int stuntPoint;
    public float time;
    /// <summary>
    /// The last checkpoint passed to SetSavePoint. When it is null, resets fall back to the scene's
    /// StartPoint.
    /// </summary>
    private Transform savePoint;
    private bool useOtherCamera=false;
    /// <summary>
    /// While this is above zero, GameDeal forces a reset after one continuous second. ReduceOutSide
    /// keeps it from going below zero.
    /// </summary>
    private int outSideCount;
    public float outSideTime;
    public int stars;

    void Awake()
    {
        ZallalinSDK.Instance().change_priority(1);
        ZallalinSDK.Instance().ShowInterstisialAdmob(string.Empty); 
        single = this;
        DOTween.Init();
        LANVOZASound.Single().PlayMusic("Bg1");
        InitGame();
        // Collected after InitGame has instantiated the level prefab, so the level's tagged items
        // are included.
        roadItems = GameObject.FindGameObjectsWithTag("RoadItem").ToList();
        GoogleAnalyticsV4.instance.LogEvent("Level " + Main.Sington().nowLevel.ToString(), Application.loadedLevelName, " Count:", 0);
    }

    float tiltTime;
    /// <summary>
    /// Tilt and drift scores are seconds multiplied by these values. The nos factors are added to
    /// nitro per second.
    /// </summary>
    float tiltScore=1000;
    float tiltnos=1;
    float driftTime;
    float driftScore = 1000;
    float driftnos=1;

    bool driftingHitWall;

    /// <summary>
    /// Blocks further OutSideReset calls from the moment a reset starts until three seconds after
    /// the car is returned.
    /// </summary>
    bool isReseting;

    List<GameObject> roadItems=new List<GameObject>();

    /// <summary>
    /// Items within 200 units of the car are activated and all others are deactivated.
    /// </summary>
    void RoadItemDeal()
    {
        for (int i = 0; i < roadItems.Count; i++)
        {
            if (roadItems[i] == null)
            {
                // A destroyed item is removed and the pass ends for this frame. The remaining
                // items are updated on the next frame.
                roadItems.RemoveAt(i);
                break;
            }
            if (Vector3.Distance(roadItems[i].transform.position,car.transform.position)<200)
            {
                roadItems[i].SetActive(true);
            }
            else
            {
                roadItems[i].SetActive(false);
            }
        }
    }
    void InitGame()
    {
        if (!isEditorLevel)
        {
            LoadLevelData();
            if (car == null)
            {
                GameObject myobject = (GameObject)Instantiate(Resources.Load("Car/" + Main.Sington().nowCar));  
                car = myobject.GetComponent<CarInput>();
                car.sensitivityBar = ui.sensitivityBar;
                // Restores the saved control sensitivity, with 2 when none has been stored.
                ui.sensitivityBar.value = PlayerPrefs.GetFloat("CtrlSensitivity",2);
                Debug.Log("nowvalue" + ui.sensitivityBar.value);            
            }
            Debug.Log("Level/Level" + Main.Sington().nowLevel);
            Instantiate(Resources.Load("Level/Level"+Main.Sington().nowLevel));

        }

        // Placing the car and aiming the camera come after the level prefab is instantiated,
        // because the StartPoint lookup needs the level to exist.
        SetCarToStartPoint();
        followCamera.target = car.transform;
        SetCtrl();
        SetGameMode();
        ui.SetScoreText(0);
    }
    void LoadCar()
    {
       
       
    }
    void LoadLevelData()
    {
        GameDataEditor.GDELevelDataData nowdata;


        // Reads the current level's data. GameOver reads nowLevel + 1 to find the next level.
        Main.Sington().GetGameDate().TryGetCustom("level" + Main.Sington().nowLevel, out nowdata);

        needTime = nowdata.needTime;
        needStar = nowdata.needProps;
        needOther = nowdata.needStunt;

        // A levelType that matches none of the four strings leaves gameMode unchanged. The timed
        // types also seed time with needTime as the countdown start.
        if (nowdata.levelType == "路段特技") {
            gameMode = GameMode.StuntMode;
        }
        if (nowdata.levelType == "路段破坏") {
            gameMode = GameMode.BreakMode;
        }
        if (nowdata.levelType == "限时特技")
        {
            gameMode = GameMode.TimeStuntMode;
            time = needTime;
        }
        if (nowdata.levelType == "限时破坏")
        {
            gameMode = GameMode.TimeBrakMode;
            time = needTime;
        }
       
    }
    void SetGameMode()
    {
        switch (gameMode)
        {
            case GameMode.StuntMode:
                ui.ShowStuntMode();
                break;
            case GameMode.TimeStuntMode:
                ui.ShowStuntMode();
                break;
            case GameMode.BreakMode:
                ui.ShowBreakMode();
                break;
            case GameMode.TimeBrakMode:
                ui.ShowBreakMode();
                break;
        }
    }

    public void AddStar()
    {
        stars++;
        if (LanguageCtrl.nowLanguage == "Cn")
        {
            ui.ShowInfo("星星\n+1", false, false);
        }
       else
        {
            ui.ShowInfo("Star\n+1", false, false);
        }
        ui.SetStarText(stars);
    }

    void SetCarToStartPoint()
    {
        // When the scene has no StartPoint, the car stays where it is.
        if (GameObject.Find("StartPoint"))
        {
            Transform StartPoint = GameObject.Find("StartPoint").transform;
            car.transform.position = StartPoint.transform.position;
            car.transform.forward = StartPoint.transform.forward;
            car.rigidbody.velocity = Vector3.zero;
        }
       
    }

    public void Finish()
    {
        // Ignores the call once the game is over, so reaching the finish again cannot schedule a
        // second results screen.
        if (gameState == GameState.Over)
        {
            return;
        }
        if (LanguageCtrl.nowLanguage == "Cn")
        {
            ui.ShowBigInfo("到达终点", 1, Color.white, 0);
        }
        else
        {
            ui.ShowBigInfo("Finish", 1, Color.white, 0);
        }
        LANVOZASound.Single().Play2DSound("cheer", 1, 1, 0);
        LANVOZASound.Single().Play2DSound("Good2", 1, 1, 0);
        ui.FadeToBlack(1);
        AudioController.StopAll(2);
        Invoke("ShowGameOver", 2);
        // Setting Over stops GameDeal's timer and out-of-bounds handling, and CameraCtrl stops
        // running.
        gameState=GameState.Over;
    }
    /// <summary>
    /// GameDeal calls this only in the Run state and only once, because the state becomes Over
    /// here.
    /// </summary>
    public void TimeUp()
    {
        if (LanguageCtrl.nowLanguage == "Cn")
        {
            ui.ShowBigInfo("时间结束", 1, Color.white, 0);
        }
        else
        {
            ui.ShowBigInfo("Time's up", 1, Color.white, 0);
        }
        LANVOZASound.Single().Play2DSound("cheer", 1, 1, 0);
        LANVOZASound.Single().Play2DSound("Good2", 1, 1, 0);
        ui.FadeToBlack(1);
        AudioController.StopAll(2);
        Invoke("ShowGameOver", 2);
        gameState = GameState.Over;
    }
    void ShowGameOver()
    {
        ZallalinSDK.Instance().change_priority(1);
        ZallalinSDK.Instance().ShowInterstisialAdmob(string.Empty); 
        car.rigidbody.isKinematic = true;
        // The car is made kinematic and moved far off to (-100, -100, -100), and the camera stops
        // following it.
        car.transform.position = Vector3.one * -100;
        followCamera.isFollow = false;
        followCamera.StopShakeCamera();
        GameObject overPoint = GameObject.Find("GameOverPoint");
        if (overPoint != null)
        {
            followCamera.transform.position = overPoint.transform.position;
            followCamera.transform.rotation = overPoint.transform.rotation;
        }
        ui.FadeFromBlack();
        
        // Break modes report destoryPoint and pass false so GameOver shows its alternate icon.
        // Stunt modes report stuntPoint. score is passed as both the score and the coins.
        if (gameMode == GameMode.BreakMode)
        {
            ui.gameover.StartGameOver(time, needTime, stars, needStar, destoryPoint, needOther,score,score,false);
        }
        
        if (gameMode == GameMode.TimeBrakMode)
        {
            // Timed modes pass needTime as the run time, so the time target in GameOver always
            // counts as met.
            ui.gameover.StartGameOver(needTime, needTime, stars, needStar,destoryPoint, needOther,score,score,false);
        }
        if (gameMode == GameMode.StuntMode)
        {
            ui.gameover.StartGameOver(time, needTime, stars, needStar, stuntPoint, needOther,score,score);
        }
        if (gameMode == GameMode.TimeStuntMode)
        {
            ui.gameover.StartGameOver(needTime, needTime, stars, needStar,stuntPoint, needOther, score, score);
        }
    }

    public void AddOutSide()
    {
        OutSideReset();
    }
    public void ReduceOutSide()
    {
        outSideCount--;
        if (outSideCount < 0)
        {
            outSideCount = 0;
        }
    }

    public void SetCtrl()
    {
        ui.SetCtrl(Main.Sington().ctrlType);
    }

    public void ResetGame()
    {
        ChangeScene.StartChange(Application.loadedLevelName, 2);
    }

    public void PauseGame()
    {
        gameState=GameState.Pause;
        // With TimeManager.scale at 0, the camera must ignore time scale to keep moving to its
        // Pause view.
        followCamera.useTimeScale = false;
        followCamera.SetCameraIndex("Pause", 1);
        TimeManager.scale = 0;        
    }
    public void ContinueGame()
    {
        gameState = GameState.Run;
        followCamera.useTimeScale = true;
        TimeManager.scale = 1;
     // Controls are reapplied on resume from the current control type.
     SetCtrl();
    }

    public void SetSavePoint(Transform target)
    {
        savePoint = target;
    }

    public void OutSideReset()
    {
        if (isReseting)
        {
            return;
        }
        // The car returns to the save point one second later, giving the red message time to show.
        isReseting = true;
        Invoke("BackSavePoint", 1f);
        if (LanguageCtrl.nowLanguage == "Cn")
        {
            ui.ShowBigInfo("出界", 2, Color.red, 0);
        }
        else
        {
            ui.ShowBigInfo("OutSide", 2, Color.red, 0);
        }
    }
    /// <summary>
    /// Unlike OutSideReset there is no guard here, so this schedules a return even while another
    /// reset is pending.
    /// </summary>
    public void AccidanReset()
    {
        isReseting = true;
        Invoke("BackSavePoint", 3f);

        if (LanguageCtrl.nowLanguage == "Cn")
        {
            ui.ShowBigInfo("特技失败", 4, Color.red, 1);
        }
        else
        {
            ui.ShowBigInfo("Stunt Failure", 4, Color.red, 1);
        }
        LANVOZASound.Single().Play2DSound("NoGood", 1, 1, 0);
    }

    public void BackSavePoint()
    {
        car.GetVehicleController().ClearWheelPars();
        // The reset flag is cleared three seconds after the car is returned, so a new outside
        // reset cannot start during that time.
        Invoke("SetResetingToFalse", 3f);
        ui.FadeFromBlack();
        
        car.AccidenCancel();
        if (savePoint != null)
        {
            car.transform.position = savePoint.transform.position;
            car.transform.forward = savePoint.transform.forward;
            // Velocities are cleared only when the body is not kinematic.
            if (!car.rigidbody.isKinematic)
            {
                car.rigidbody.velocity=Vector3.zero;
                car.rigidbody.angularVelocity=Vector3.zero;
            }
        }
        else
        {
            SetCarToStartPoint();
        }
        car.GetComponent<FlashEffect>().StartFlash();
    }

    void SetResetingToFalse()
    {
        isReseting = false;
    }


    public void StartDriftingDeal()
    {
        driftingHitWall = false;
        ui.ShowInfo("漂移", true, false);
        driftTime = 0;
    }
    public void DriftingHitWall()
    {
        driftingHitWall = true;
    }
    public bool IsDriftingHitWall()
    {
        return driftingHitWall;
    }
    public void StopDriftingDeal()
    {
        // Drift points are banked only if the car did not hit a wall during the drift.
        if (IsDriftingHitWall() == false)
        {
           ChangeScore(GetDriftScore());
        }
        driftTime = 0;
    }
    public int GetDriftScore()
    {
        // Example: a 1.5-second drift scores 1.5 × 1000 = 1500.
        return (int)(driftTime * driftScore);
    }


    public bool GetIsTilting()
    {
        if (car.GetIsTilting())
        {
            return true;
        }
        return false;
    }
    public void StartTilt(Vector3 trotate, float ty, bool isleft, float distance, float speed)
    {
        // A new tilt is ignored while one is running. The balance bar, the message and the +1
        // stunt point happen only when the car accepts the tilt.
        if (GetIsTilting())
        {
            return;
        }
        if (car.StartTilt(trotate, ty, isleft, distance,speed))
        {
            ui.balanceBar.StartTilt(car.balanceHard);
            tiltTime = 0;
            if (LanguageCtrl.nowLanguage == "Cn")
            {
                ui.ShowInfo("单侧行驶", false, true);
            }
            else
            {
                ui.ShowInfo("2 Wheel Driving", false, true);
            }
                ChangeStuntPoint(1);
            LANVOZASound.Single().Play2DSound("Wow", 1, 1,0);
        }        
    }
    public void StopTilt()
    {
        ChangeScore(GetTiltScore());
        ui.balanceBar.StopTilt();
        tiltTime = 0;
    }
    public int GetTiltScore()
    {
        return (int)(tiltTime * tiltScore);
    }
    public bool IsDrifting()
    {
        return car.GetVehicleController().drifting;
    }

    void CarDeal()
    {
        // While tilting, the time is accumulated and nitro is granted each frame. The tilt ends as
        // soon as the balance bar reports isover.
        if (car.GetIsTilting())
        {
            car.SetTiltShakeValue(ui.balanceBar.nowPercent);
            tiltTime += Time.deltaTime;
            ChangeNosValue(Time.deltaTime * tiltnos);
            if (ui.balanceBar.isover)
            {
                
                car.StopTilt();
                StopTilt();
            }
        }
        else if (ui.balanceBar.isover == false)
        {
            // This runs every frame without a tilt. Only the first call after a tilt banks points,
            // because StopTilt resets tiltTime to 0 and later calls add 0.
            StopTilt();
        }
        if (IsDrifting())
        {
            // A driftTime of zero marks the first frame of a new drift.
            if (driftTime == 0)
            {
                StartDriftingDeal();
            }
            driftTime += Time.deltaTime;
            ChangeNosValue(Time.deltaTime * driftnos);
        }
        else if (driftTime > 0)
        {
            StopDriftingDeal();
        }
    }
    void GameDeal()
    {
        if (gameState == GameState.Run)
        {
            // Untimed modes count time up. Timed modes count down, clamp at 0 and then call
            // TimeUp.
            if (gameMode == GameMode.StuntMode || gameMode == GameMode.BreakMode)
            {
                time += Time.deltaTime;
            }
            if (gameMode == GameMode.TimeStuntMode || gameMode == GameMode.TimeBrakMode)
            {
                if (time > 0)
                {
                    time -= Time.deltaTime;
                }
                else
                {
                  
                    time = 0;
                    if (gameState == GameState.Run)
                    {
                        TimeUp();
                    }
                }
            }
            if (outSideCount > 0)
            {
                outSideTime += Time.deltaTime;
                // Resets only after more than one second outside without a break. Coming back
                // inside clears the timer.
                if(outSideTime>1){
                    outSideTime = 0;
                    OutSideReset();
                }
            }
            else
            {
                outSideTime = 0;
            }
        }
    }
    void UIDeal()
    {
        ui.SetTimeText(time);
        ui.SetNosValue(car.GetNowNosValue());
        float speed = car.rigidbody.velocity.magnitude;
        // Shown speed is capped at the normal limit, or while boosting at the boost limit.
        if (!car.GetVehicleController().boost && speed > car.GetVehicleController().MaxHorizontalVelocity)
        {
            speed = car.GetVehicleController().MaxHorizontalVelocity;
        }
        if (car.GetVehicleController().boost)
        {
            if (speed > car.GetVehicleController().boostMaxHorizontalVelocity)
            {
                speed = car.GetVehicleController().boostMaxHorizontalVelocity;
            }
        }
        ui.SetSpeedText(speed);
    }
    void Update()
    {
        // The camera is driven only while running, but car, timer, HUD and item updates are called
        // every frame in every state.
        if (gameState == GameState.Run)
        {
            CameraCtrl();
        }
        CarDeal();
        GameDeal();
        UIDeal();
        RoadItemDeal();
    }
    public void ChangeDestoryPoint(int changevalue)
    {
        destoryPoint += changevalue;
        ui.SetbreakText(destoryPoint);
        
    }
    public void ChangeStuntPoint(int changevalue)
    {
        stuntPoint += changevalue;
        ui.SetStuntText(stuntPoint);
    }
    public void ChangeScore(int changeScore)
    {
        score += changeScore;
        ui.SetScoreText(score);
    }

    public void ChangeNosValue(float value)
    {
        car.ChangeNosNos(value);
    }

    public void DestroyItem(int changeScore, float nosValue, int point, string info,int type=0)
    {
        // An empty info string skips the message and all scoring, and only the sound plays.
        if (info != string.Empty)
        {
            ui.ShowInfo(info + "\n+" + changeScore, false, false);
            ChangeScore(changeScore);
            ChangeNosValue(nosValue);
            ChangeDestoryPoint(point);
        }
        LANVOZASound.Single().Play2DSound("Destroy", 1, 1, 0);        
    }
    public void DoStunt(int changeScore, float nosValue, int point, string info,int type=0)
    {
        ChangeScore(changeScore);
        ChangeNosValue(nosValue);
        ChangeStuntPoint(point);
        ShowStuntEffect();
        ui.ShowInfo(info + "\n+" + changeScore, false, false);
        LANVOZASound.Single().Play2DSound("Wow", 1, 1, 0);
    }
    public void DoFlyStunt(int changeScore, float nosValue, int point, string info, int index, int level = 0)
    {
        ChangeScore(changeScore);
        ChangeNosValue(nosValue);
        ChangeStuntPoint(point);
        if (LanguageCtrl.nowLanguage == "Cn")
        {
            ui.ShowInfo(car.cardata.flyStunt[index].name + "\n+" + changeScore, false, false);
        }
        else
        {
            ui.ShowInfo(car.cardata.flyStunt[index].EnglishName + "\n+" + changeScore, false, false);
        }
        
        // Random.Range with ints returns 0 to 9, so the Good sound plays for 6 to 9, four times in
        // ten.
        if (Random.Range(0, 10) > 5)
        {
            LANVOZASound.Single().Play2DSound("Good" + level, 1, 1, 0);
        }
        // Pitch rises with level. Level 2 gives 1.2.
        LANVOZASound.Single().Play2DSound("Stunt", 1, 1 + level * 0.1f, 0);
    }
    public CarInput GetCarInput()
    {
        return car;
    }

    public void AddNewRoadTrigger(RoadTrigger tRoadTrigger)
    {
        nowRoadTrigger = tRoadTrigger;
        roadTriggerCount++;
    }
    public void RemoveRoadTrigger()
    {
        nowRoadTrigger = null;
        roadTriggerCount--;
    }

    public void SetCameraIndex(string cname,float speed,bool useother)
    {
        // Passing false only clears the flag, which lets CameraCtrl resume picking the view
        // automatically.
        useOtherCamera = useother;
        if (useOtherCamera)
        {
            followCamera.SetCameraIndex(cname, speed);
        }
    }
    public void ShowStuntEffect()
    {
        car.GetStuntCtrl().ShowStuntEffect();
    }
    
    public bool IsChildOfCar(Transform obj)
    {
        return obj.IsChildOf(car.transform);
    }

    public void SetCarSpeed(float speed)
    {
        // Keeps the current direction and replaces the magnitude.
        car.rigidbody.velocity = car.rigidbody.velocity.normalized * speed;
    }
    public void SubCarSpeed(float speed)
    {
        if (car.rigidbody.velocity.magnitude > speed)
        {
            SetCarSpeed(speed);
        }
    }

    public void ReduceCarSpeed(float speed)
    {
        if (car.rigidbody.isKinematic==false)
        {
            // Example: speed 30 reduced by 10 gives 20, and reduced by 40 it is floored at 0. The
            // direction is kept.
            float nowSpeed = car.rigidbody.velocity.magnitude-speed;
            if (nowSpeed < 0)
            {
                nowSpeed = 0;
            }
            car.rigidbody.velocity = nowSpeed * car.rigidbody.velocity.normalized;
        }
      
    }


    public void ResetMaxSpeed(float changePercent,float reduceSpeed=0)
    {
        // Sets the controller's maxSpeedOffset and then lowers the current speed by reduceSpeed.
        car.GetVehicleController().maxSpeedOffset = changePercent;
        ReduceCarSpeed(reduceSpeed);
    }
    public void SetToDefaultMaxSpeed()
    {
        car.GetVehicleController().maxSpeedOffset = 0;
    }

    public SmoothFollow GetCamera()
    {
        return followCamera;
    }

    public void SetNoUseRotateCamera()
    {
        followCamera.SetNoUseRotate();
    }

    public void SetUseRotateCamera()
    {
        followCamera.SetUseRotate();
    }

    void CameraCtrl()
    {
        if (useOtherCamera == false)
        {
            if (car.GetVehicleController().boost)
            {
                followCamera.ShakeCamera();
            }
            else
            {
                followCamera.StopShakeCamera();
            }
           
            // In the air the InAir view wins. On the ground, boost comes before drifting, and Car0
            // is the default.
            if (!car.IsGround())
            {
                followCamera.SetCameraIndex("InAir", 1);
            }
            else
            {
                if (car.GetVehicleController().boost)
                {
                    followCamera.ShakeCamera();
                    followCamera.SetCameraIndex("CarBoost", 1);
                }
                else
                {
                    followCamera.StopShakeCamera();
                    if (car.GetVehicleController().drifting)
                    {
                        followCamera.SetCameraIndex("CarDrifting", 1);
                    }
                    else
                    {
                        followCamera.SetCameraIndex("Car0", 1);
                    }
                }
              
            }
        }
        
    }
}
