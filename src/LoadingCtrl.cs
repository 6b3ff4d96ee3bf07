/*
 * Spins the wheel transform endlessly at one full turn every two seconds while the scene named by
 * Main.Sington() loads in the background.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class LoadingCtrl : MonoBehaviour {

	public Transform zi;
	public Transform lun;
	private  AsyncOperation async;
	// Use this for initialization
	void Start () {
		lun.DOLocalRotate(new Vector3(0,0,-360),2,RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(-1);
		StartCoroutine(loadScene());
	}

	IEnumerator loadScene()
	{
		async =  Application.LoadLevelAsync(Main.Sington().sceneName);
		yield return async;
	}
}
