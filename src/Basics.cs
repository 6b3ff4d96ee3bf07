using UnityEngine;
using DG.Tweening;

public class Basics : MonoBehaviour {
	 public Transform cubeA;
	 public Transform cubeB;

	void Start () {
 		// Move both cubes relative to their current position over 1 second, looping forever with a yoyo effect
		DG.Tweening.DOTween.Init (false, true, LogBehaviour.ErrorsOnly);
		// SetRelative makes the target an offset from the start position, and -1 loops forever.
		cubeA.DOMove(new Vector3(-2, 2, 0), 1).SetLoops(-1, LoopType.Yoyo).SetRelative(); 
        // Same motion driven by a generic getter and setter instead of the shortcut method.
        DOTween.To(()=> cubeB.position, x=> cubeB.position = x, new Vector3(-2, 2, 0), 1)
			.SetRelative()
			.SetLoops(-1, LoopType.Yoyo); 
	}
	
}
