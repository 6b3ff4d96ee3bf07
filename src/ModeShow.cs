/*
 * Shows the mode panel that matches the current level's type string, and offers buttons that
 * switch to the loading or garage scene.
 */
using UnityEngine;

public class ModeShow : MonoBehaviour {
	public GameObject[] mode;
	// Use this for initialization
	void Start () {
		// Each of the four type strings maps to mode[0] through mode[3]; a type matching none of
		// them leaves every panel as it was.
		if (Main.Sington ().level.levelType == "路段特技") {
			mode[0].SetActive(true);
		}
		if (Main.Sington ().level.levelType == "限时特技") {
			mode [1].SetActive (true);
				}
		if (Main.Sington ().level.levelType == "路段破坏") {
			mode[2].SetActive(true);
		}
		if (Main.Sington ().level.levelType == "限时破坏") {
			mode[3].SetActive(true);
		}

	}
	public void StartGame()
	{
		ChangeScene.StartChange("Loading",2.0f);
	}
	public void Back(){
		ChangeScene.StartChange("Grage",2.0f);
	}
}
