/*
 * Plays a looping hint: a finger slides out from the centre up, right, down and left, snapping
 * back after each stroke while an arrow turns a quarter turn. A second sequence fades the finger
 * in over each stroke and then hides it again. Both sequences build and start in Start and run
 * without end on unscaled time.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Tip2Animate : MonoBehaviour {
	public Image finger;
	public RectTransform arrow;
	// Use this for initialization
	void Start () {
		Sequence posTweener = DOTween.Sequence ();

		Sequence alphaSequence_in = DOTween.Sequence ();
		Sequence alphaSequence_out = DOTween.Sequence ();

		// The finger starts transparent and centred, so the first fade-in and the first stroke
		// begin from the same state that later loops reset to.
		finger.color = new Color (1, 1, 1, 0);
		finger.rectTransform.anchoredPosition = Vector2.zero;

		                
		// Each stroke moves 184 units in one second with easing (the left stroke uses 188), then
		// jumps back to zero in 0.01 s so the next stroke starts from the centre.
		posTweener.Append (finger.rectTransform.DOAnchorPos (new Vector2 (0, 184), 1f)
		                   .SetEase (Ease.OutQuad) );
		                
		posTweener.Append (finger.rectTransform.DOAnchorPos (Vector2.zero, 0.01f)
		                   .SetEase (Ease.Linear));
		                                             
		// LocalAxisAdd adds -90 degrees to the current z rotation, so four steps add up to -360
		// and the arrow faces its starting way again when the sequence loops.
		posTweener.Append (arrow.DORotate (new Vector3 (0, 0, -90), 0.001f, RotateMode.LocalAxisAdd));

		
		posTweener.Append (finger.rectTransform.DOAnchorPos (new Vector2 (184, 0), 1f)
		                   .SetEase (Ease.OutQuad) );
		                  
		posTweener.Append (finger.rectTransform.DOAnchorPos (Vector2.zero, 0.01f)
		                   .SetEase (Ease.Linear) );
		                   
		posTweener.Append (arrow.DORotate (new Vector3 (0, 0, -90), 0.001f, RotateMode.LocalAxisAdd));



	                              
		posTweener.Append (finger.rectTransform.DOAnchorPos (new Vector2 (0, -184), 1f)
		                   .SetEase (Ease.OutQuad) );
		                  
		posTweener.Append (finger.rectTransform.DOAnchorPos (Vector2.zero, 0.01f)
		                   .SetEase (Ease.Linear) );
		                   
		posTweener.Append (arrow.DORotate (new Vector3 (0, 0, -90), 0.001f, RotateMode.LocalAxisAdd));



	                               
		posTweener.Append (finger.rectTransform.DOAnchorPos (new Vector2 (-188, 0), 1f)
		                   .SetEase (Ease.OutQuad) );
		                  
		posTweener.Append (finger.rectTransform.DOAnchorPos (Vector2.zero, 0.01f)
		                   .SetEase (Ease.Linear));
		                   
		posTweener.Append (arrow.DORotate (new Vector3 (0, 0, -90), 0.001f, RotateMode.LocalAxisAdd));
		// A loop count of -1 repeats forever, and SetUpdate(true) runs the tween on unscaled time,
		// so it keeps moving even when Time.timeScale is 0.
		posTweener.SetLoops (-1).SetUpdate (true);



		// Fading to opaque over one second and then dropping to alpha 0 in 0.01 s makes each
		// stroke appear gradually and vanish at once.
		alphaSequence_in.Append (finger.DOColor (Color.white, 1f)
		                         .SetEase (Ease.OutQuad));
		                    
		alphaSequence_in.Append (finger.DOColor (new Color (1, 1, 1, 0), 0.01f)
		                         .SetEase (Ease.Linear ));

		alphaSequence_in.SetLoops (-1).SetUpdate (true);
	}
}
