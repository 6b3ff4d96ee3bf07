/*
 * Takes over the car once it is rolled far enough. StartTilt makes the car a kinematic child of
 * this object and tips to a 50° roll, then rocks it with chained tweens. Update drives it forward
 * and eases its height toward y with throttle held at -1. StopTilt kills the tweens and reverses
 * the parenting.
 */
using UnityEngine;
using DG.Tweening;

public class Tilt : MonoBehaviour {

	public float shakeValue=5;
	private bool Tilting;
	private Vector3 rotate;
	private float y;

	public void StartTilt(Vector3 trotate,float ty)
	{
			// eulerAngles.z lies in 0–360, so only a roll under 40° blocks this; a small negative
			// roll reads near 360 and passes.
			if(InGame.single.GetCarInput().transform.eulerAngles.z<40)
				return;
			Tilting = true;
			rotate = trotate;
			y = ty;
			// Detaching first lets this object move freely before the car becomes its child.
			transform.parent = null;
		InGame.single.GetCarInput().transform.parent = transform;
	    InGame.single.GetCarInput().SetKinematic();
		Vector3 tty = trotate;
		// Only the Z target is replaced; trotate's X and Y are kept.
		tty.z = 50; 
		transform.DORotate (tty, 0.5f,RotateMode.Fast).SetEase(Ease.OutBack).OnComplete(StartShake);

	}

	public void StopTilt()
	{
		Tilting = false;
		transform.DOKill ();
		InGame.single.GetCarInput().transform.parent = null;
		transform.parent = InGame.single.GetCarInput().transform;
		InGame.single.GetCarInput().SetNoKinematic();
	}

	private  void StartShake()
	{
		// Two yoyo loops give a −5° local roll out and back, then FreashShake chains itself with
		// shakeValue until DOKill.
		transform.DORotate (new Vector3 (0, 0, -5f), 0.5f, RotateMode.LocalAxisAdd).SetEase(Ease.InOutSine).OnComplete(FreashShake).SetLoops(2,LoopType.Yoyo);
	}

	private void FreashShake()
	{
		transform.DORotate (new Vector3 (0, 0, -shakeValue), 0.5f, RotateMode.LocalAxisAdd).SetEase(Ease.InOutSine).OnComplete(FreashShake).SetLoops(4,LoopType.Yoyo);
	}

	// Update is called once per frame
	void Update () 
	{
		if (Tilting) {
			transform.LerpPosition(transform.GetPositionByChangeY ( y), 3 * Time.deltaTime );
			InGame.single.GetCarInput().GetVehicleController().throttle=-1;
			// This moves 25 units per second along local Z.
			transform.Translate (0, 0, 25 * Time.deltaTime);
		}
	}
}
