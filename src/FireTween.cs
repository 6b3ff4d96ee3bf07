/*
 * Squashes the Y scale to 0.3 and back every 0.1 seconds, endlessly.
 */
using UnityEngine;
using DG.Tweening;

public class FireTween : MonoBehaviour {

	// Use this for initialization
	void Start () {
		transform.DOScaleY (0.3f, 0.1f).SetEase (Ease.InOutExpo).SetLoops (-1, LoopType.Yoyo);
	}
}
