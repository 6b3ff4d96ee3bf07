using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sets its Text once at start to the localized string for key, so a later language change is not
/// picked up.
/// </summary>
public class TextLanguageChanger : MonoBehaviour {
    public string key;

	void Start () {
        GetComponent<Text>().text = LanguageCtrl.Sington().GetText(key);
	}
}
