/*
 * Shows the off image only while the Toggle on this object is off, setting it once at start and
 * again on every value change.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ToggleEx : MonoBehaviour {
	public Image off;
	// Use this for initialization
	void Start () {
		GetComponent<Toggle>().onValueChanged.AddListener(OnChange);
		if(GetComponent<Toggle>().isOn)
		{
			off.enabled = false;
		}
		else
		{
			off.enabled = true;
		}
	}
	
	void OnChange(bool ison){
		if (ison) {
			off.enabled = false;
				} else {
			off.enabled = true;
				}

	}
}
