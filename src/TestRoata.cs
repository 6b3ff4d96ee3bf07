using UnityEngine;
using DG.Tweening;

/// <summary>
/// Debug spinner: two endless 5 s tweens plus an angular velocity of 10 along the local right axis,
/// set each frame.
/// </summary>
public class TestRoata : MonoBehaviour {
	void Start()
	{
		transform.DORotate (new Vector3 (0f, 360f, 0f), 5f, RotateMode.WorldAxisAdd).SetEase (Ease.Linear).SetLoops (-1);
		transform.DOLocalRotate (new Vector3 (0f, 0f, 360f), 5f, RotateMode.WorldAxisAdd).SetEase (Ease.Linear).SetLoops (-1);
	}
	void Update()
	{

		GetComponent<Rigidbody>().angularVelocity = transform.right * 10;

	}

}
