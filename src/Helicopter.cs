using UnityEngine;
using DG.Tweening;

/// <summary>
/// Helicopter that spins its rotor and, three seconds after Start, flies to a point ahead of and
/// beside the car along the current road section, raised by height. Once it arrives it bobs up and
/// down and turns each frame to face the car.
/// </summary>
public class Helicopter : MonoBehaviour {
    public Transform screw;
    /// <summary>
    /// 0 while flying out, 1 once arrived; Update tracks the car only at 1.
    /// </summary>
    public int step;
    public float height = 160;
    public float flyDsitance = 200;
    public float sideDistance = 10;
	// Use this for initialization
	void Start () {
        screw.DOLocalRotate(new Vector3(0, 360f, 0),0.3f, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart).SetRelative();
        Invoke("MoveToNewPosition", 3f);
	}
    void MoveToNewPosition()
    {
       
        // With no current road section the move is skipped and never rescheduled, so the
        // helicopter stays where it is.
        if (InGame.single.nowRoadTrigger == null)
		{
			return;
		}
        step = 0;
        // Target is the car position plus the road's forward times flyDsitance (e.g. 200 ahead);
        // it is later shifted sideDistance to the right and height upward.
        Vector3 pos = InGame.single.GetCarInput().transform.position + InGame.single.nowRoadTrigger.transform.forward * flyDsitance;
        // Aims at the unshifted ground point, then pitches 20 degrees.
        transform.forward = (pos - transform.position).normalized;
        transform.Rotate(20, 0, 0);
        pos += InGame.single.nowRoadTrigger.transform.right * sideDistance;
        pos.y = pos.y + height;
        // SetSpeedBased turns 50 into a speed in units per second rather than a duration; MoveOver
        // runs on arrival.
        transform.DOMove(pos, 50).SetEase(Ease.OutSine).SetSpeedBased().OnComplete(MoveOver);
    }
    void MoveOver()
    {
        transform.DOMoveY(1, 1).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo).SetRelative();
        step = 1;
    }

	// Update is called once per frame
	void Update () {
        if (step == 1)
        {
            transform.LookAt(InGame.single.GetCarInput().transform);
            transform.SetRX(0);
            transform.SetRZ(0);
        }
	}
}
