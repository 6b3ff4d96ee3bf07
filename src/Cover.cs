/*
 * Title-screen controller. On start it plays the Show tween, starts background music if it is
 * enabled and not already playing, and mirrors the saved music and sound flags into the toggles.
 * Play routes first-time players to the tutorial and others to level select. The toggle handlers
 * save the flags through LANVOZASound.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class Cover : MonoBehaviour {

	public Transform title;
	public Transform titlemodel;
	public Transform lookTarget;

	public Toggle music;
	public Toggle sound;
	// Use this for initialization
	void Start () {
		UITween.SetTweenHide ("Show");
		UITween.ShowTween ("Show");

		if (LANVOZASound.Single ().isMusicOn) {
			// Prevents restarting Bg if it is still playing when this scene loads.
			if(!AudioController.IsPlaying("Bg")){
			LANVOZASound.Single ().PlayMusic ("Bg");
			}
				}
		InvokeRepeating ("Rotate3D", 2, 5);

		music.isOn = LANVOZASound.Single ().isMusicOn;
		sound.isOn = LANVOZASound.Single ().isSoundOn;

	}

	void Rotate3D ()
	{
	}

	// Update is called once per frame
	void Update () {
		
	
	}

	public void Play ()
	{
				// The key defaults to 1, so a player with no stored value counts as first-time. It
				// is then set to 0, so this branch runs once.
				if (PlayerPrefs.GetInt ("IsFrist", 1) == 1) {
						Main.Sington ().nowCar = "car5";
						Main.Sington ().sceneName = "Tutorial";
						PlayerPrefs.SetInt ("IsFrist", 0);
						ChangeScene.StartChange ("Loading", 2f);
						return;
				}

		ChangeScene.StartChange ("LevelSelect", 2f);
	}

	public void OnMusic ()
	{
		
		LANVOZASound.Single ().isMusicOn = music.isOn;
		LANVOZASound.Single ().SaveSetting ();

		if (!LANVOZASound.Single ().isMusicOn) {
			AudioController.StopMusic();
				} else {
			LANVOZASound.Single ().PlayMusic("Bg");
				}
	}

	public void OnSound ()
	{
				
				LANVOZASound.Single ().isSoundOn = sound.isOn;

				LANVOZASound.Single ().SaveSetting ();


		
	}

	public 	void Setting(){
		UITween.ShowTween ("Setting");
	}

	public void CloseSetting()
	{
		UITween.HideTween ("Setting");

	}


}
