using UnityEngine;
using DG.Tweening;

public class Sequences : MonoBehaviour {
	public Transform target;
	
	void Start () {
 		// Let a cube follow a specific tween sequence
		Sequence s = DOTween.Sequence();
		s.Append(target.DOMoveY(2, 1));
		s.Join(target.DORotate(new Vector3(0, 135, 0), 1));
		s.Append(target.DOScaleY(0.2f, 1));
		// Insert at 0 spanning s.Duration(), 2 seconds here, so the X move runs alongside both
		// appended steps.
		s.Insert(0, target.DOMoveX(4, s.Duration()).SetRelative());
		// Four loops with yoyo, so the sequence ends back at its starting state.
		s.SetLoops(4, LoopType.Yoyo);
		
	}
}
