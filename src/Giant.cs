using UnityEngine;
using GameDataEditor;

/// <summary>
/// Counts the car's passes through its child triggers. When the third one reports in, it awards a
/// stunt whose values and localized label come from game data.
/// </summary>
public class Giant : MonoBehaviour {
    int count;
    public int score;
    public float addnos;
    public int point;
    public string stuntInfo;
    // Use this for initialization
    void Awake () {
        GameDataEditor.GDESpecialStuntDataData gdpd;
        Main.Sington().GetGameDate().TryGetCustom("id551", out gdpd);

        score = gdpd.score;
        addnos = gdpd.nosadd;
        point = gdpd.point;
        if (LanguageCtrl.nowLanguage == "Cn")
        {
            stuntInfo = gdpd.name;
        }
        else
        {
            stuntInfo =  gdpd.EnglishName;
        }
	}
    public void GiantAdd()
    {
        count++;
        // An equality test, not >=, so the stunt pays exactly once even if more triggers report.
        if (count == 3)
        {
            InGame.single.DoStunt(score, addnos, point, stuntInfo, 0);
        }
    }
}
