using UnityEngine;

/// <summary>
/// Button handlers that set the global language code to Chinese or English and then start a change
/// to the cover scene.
/// </summary>
public class LanguageChoose : MonoBehaviour {
    // Use this for initialization
    void Start () {
	
	}
    public void Cn()
    {
        LanguageCtrl.nowLanguage = "Cn";
        ChangeScene.StartChange("Cover", 2);
    }
    public void En()
    {
        LanguageCtrl.nowLanguage = "En";
        ChangeScene.StartChange("Cover", 2);
    }
}
