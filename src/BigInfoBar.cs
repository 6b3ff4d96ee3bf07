/*
 * Shows a text message that fades in from transparent, yoyoing looptimes times after delay, each
 * half taking rate seconds.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class BigInfoBar : MonoBehaviour {

	public  Text text;
	// Use this for initialization
	void Start () {
	
	}

	public void ShowInfo(string info,int looptimes,Color color,float delay,float rate=0.5f){
		// Alpha is forced to 0 so the fade always starts invisible.
		color.a=0;
		text.color=color;
		text.text=info;
		text.DOFade(1,rate).SetEase(Ease.Linear).SetLoops(looptimes,LoopType.Yoyo).SetDelay(delay);
	}
}
