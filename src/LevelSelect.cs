using UnityEngine;

public class LevelSelect : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Starts the background track only when music is enabled and it is not already playing, so
		// returning to this screen does not restart it.
		if (LANVOZASound.Single().isMusicOn && !AudioController.IsPlaying("Bg"))
		{
			LANVOZASound.Single().PlayMusic("Bg");
		}
	}
	
	public void Shop(){
		ChangeScene.StartChange("Shop",2.0f);
	}
}
