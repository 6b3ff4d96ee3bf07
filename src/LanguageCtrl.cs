using UnityEngine;
using GameDataEditor;


/// <summary>
/// Stores the current language code and resolves localized strings from game-data text records. A
/// lazily created singleton serves the lookups.
/// </summary>
public class LanguageCtrl : MonoBehaviour
{
    /// <summary>
    /// Static, so the choice outlives scene changes; starts as English.
    /// </summary>
    public static string nowLanguage = "En";//"En"//"Cn"
    public GDELevelDataData level;
    // Use this for initialization
    void Start()
    {
        Main.Sington().GetGameDate();
    }
    public string GetText(string key)
    {
        GDETextInfoData tdp;
        string value = string.Empty;
        Main.Sington().GetGameDate().TryGetCustom(key, out tdp);
        // Any other code leaves value empty, and an empty translation does the same; in both cases
        // the key itself is returned.
        if(nowLanguage == "En")
        {
            value = tdp.en;
        }
        if (nowLanguage == "Cn")
        {
            value = tdp.cn;
        }
        if (value == string.Empty)
        {
            return key;
        }
        else
        {
            return value;
        }
    }
    private static LanguageCtrl mainSington;
    public static LanguageCtrl Sington()
    {
        // The first call creates a new GameObject carrying this component and caches it.
        if (mainSington == null)
        {
            GameObject gm = new GameObject();
            gm.name = "LanguageCtrl";
            return mainSington = gm.AddComponent<LanguageCtrl>();
        }
        return mainSington;
    }
}
