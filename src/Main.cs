/*
 * Game state holder created on demand as a singleton. Awake loads the game data file into the data
 * manager and restores the control type and coins from PlayerPrefs. Start keeps the object alive
 * across scene loads. Other code reads the loaded records through GetGameDate. It also tallies
 * medals across level records and opens an exit dialog on Escape outside loading and play scenes.
 */
using UnityEngine;
using GameDataEditor;
using System.Collections.Generic;

public class Main : MonoBehaviour
{
    public int coins = 100;
    public int ctrlType = 0;
    public int nowLevel = 1;
    public int medal1st = 0;
    public int medal2st = 0;
    public int medal3st = 0;
    public string nowCar = "car1";
    public int pet = -1;
    public string levelName = "Level1";
    public GDELevelDataData level;
    public string sceneName = string.Empty;
    /// <summary>
    /// AddComponent in Sington runs Awake at once, so the first Sington call has already
    /// initialized this dictionary.
    /// </summary>
    public Dictionary<string, object> GetGameDate()
    {
        return GDEDataManager.DataDictionary;
    }

    void Awake()
    {
        GDEDataManager.Init("gde_data");
        Load();
        // Coins fall back to 0 when nothing is saved, replacing the field's default of 100.
        coins = PlayerPrefs.GetInt("Coin", 0);
    }
    // Use this for initialization
    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }
    private static Main mainSington;
    public static Main Sington()
    {
        if (mainSington == null)
        {
            GameObject gm = new GameObject();
            gm.name = "Main";
            return mainSington = gm.AddComponent<Main>();
        }
        return mainSington;
    }
    public void ChangeCoin(int value)
    {
        coins += value;
        // Every change is saved immediately; a negative value spends coins.
        PlayerPrefs.SetInt("Coin", coins);
    }
    public void Save()
    {
        PlayerPrefs.SetInt("CtrlType", ctrlType);
    }
    public void Load()
    {
        // Keeps the current field value when no key is stored.
        ctrlType = PlayerPrefs.GetInt("CtrlType", ctrlType);
    }
    public void LoadMedal()
    {
        List<string> keys;
        GDEDataManager.GetAllDataKeysBySchema("LevelData", out keys);
        medal1st = 0;
        medal2st = 0;
        medal3st = 0;
        for (int i = 0; i < keys.Count; i++)
        {
            GDELevelDataData gds;
            GetGameDate().TryGetCustom(keys[i], out gds);
            // Tallies are cumulative: a level at 3 counts toward all three, at 2 toward the second
            // and third, at 1 only the third; e.g. levels at 3 and 1 give 1, 1, 2.
            if (gds.nowMedal == 3)
            {
                medal1st++;
                medal2st++;
                medal3st++;
            }
            if (gds.nowMedal == 2)
            {
                medal2st++;
                medal3st++;
            }
            if (gds.nowMedal == 1)
            {
                medal3st++;
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))//退出
        {
            // Escape does nothing in loading, gameplay and tutorial scenes.
            if(Application.loadedLevelName == "Loading" || Application.loadedLevelName =="scene1" ||
                Application.loadedLevelName == "scene2" || Application.loadedLevelName == "scene3" || Application.loadedLevelName == "scene4" || Application.loadedLevelName == "Tutorial")
            {
                return;
            }
            // The name lookup stops repeated presses from stacking a second dialog.
            if(GameObject.Find("ExitGame")==null)
            {
                ((Instantiate(Resources.Load("ExitGame")) as GameObject)).name = "ExitGame";
            }
        }
    }
}
