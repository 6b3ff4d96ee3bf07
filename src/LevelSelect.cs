using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;

public class LevelSelect : MonoBehaviour {
	public GameObject levelCopy;
	public RectTransform page;

	// Use this for initialization
	void Start () {
		// Starts the background track only when music is enabled and it is not already playing, so
		// returning to this screen does not restart it.
		if (LANVOZASound.Single().isMusicOn && !AudioController.IsPlaying("Bg"))
		{
			LANVOZASound.Single().PlayMusic("Bg");
		}

		// One entry per level, in the data's order; N of "level<N>" is the number the game reads back.
		Main.Sington ();
		List <string> allKeys;
		GDEDataManager.GetAllDataKeysBySchema ("LevelData", out allKeys);
		for (int i = 0; i < allKeys.Count; i++) {
			GDELevelDataData data;
			Main.Sington ().GetGameDate ().TryGetCustom (allKeys [i], out data);
			GameObject g = (GameObject)Instantiate (levelCopy);
			g.name = allKeys [i];
			g.transform.parent = page;
			g.transform.localScale = Vector3.one;
			g.GetComponent<LevelBar> ().LoadData (data, int.Parse (allKeys [i].Substring (5)));
			if (!data.isUnlock) {
				g.GetComponent<LevelBar> ().AddAd ();
			}
		}
	}
	
	public void Shop(){
		ChangeScene.StartChange("Shop",2.0f);
	}
}
