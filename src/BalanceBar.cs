/*
 * Runs a balance gauge that drifts away from centre unless steered back. While started, each frame
 * turns car input into a direction that changes speed, adds a drift toward the side the value is
 * already on, and integrates speed into the slider value. isover latches once the value passes
 * ±hard. StartTilt resets and shows the bar, and StopTilt hides it by zero scale.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BalanceBar : MonoBehaviour {
	public float hard=1;
	public float changeSpeed=10;
	public float addSpeed = 0.5f;
	public Slider bar;

	public bool isover;
	public float nowPercent;
	float speed;
	float value;
	int dir;
	bool isStart;

	float keepTime=0.5f;
	/// <summary>
	/// tHard sets the bar range to plus and minus tHard. The reading starts again from zero.
	/// </summary>
	public void StartTilt(float tHard)
	{
		hard =tHard;
		isStart = true;
		bar.value = 0;
		value = 0;
		nowPercent = 0;
		speed = 0;
		bar.maxValue = hard;
		isover = false;
		bar.minValue = -hard;
		keepTime = 0.5f;
		transform.localScale = Vector3.one;
	}

	public void StopTilt()
	{
		isStart = false;
		transform.localScale = Vector3.zero;
	}

	// Update is called once per frame
	void Update () {
		if (!isStart)
			return;
		// Input beyond ±0.1 sets dir; inside that dead zone dir is 0.
		if (InGame.single.GetCarInput().value > 0.1f) {
			dir = 1;
		} else if (InGame.single.GetCarInput().value < -0.1f) {
			dir = -1;
		} else {
			dir = 0;
		}
		// For 0.5 s after StartTilt the bar holds at zero while input is still read.
		if (keepTime > 0) {
			keepTime -= Time.deltaTime;
			return;
		}
		speed += dir * Time.deltaTime * changeSpeed;

		// Drift pushes speed further toward the current side, so at exactly 0 the bar starts
		// falling positive.
		if (value >= 0) {
			speed += addSpeed * Time.deltaTime;
		} 
		else {
			speed -= addSpeed * Time.deltaTime;
		}
		value += speed * Time.deltaTime;
		bar.value = value;
		// Example: hard=1 and value=-1.2 give nowPercent 1.2, so isover becomes true and stays
		// true until the next StartTilt.
		nowPercent = Mathf.Abs (value) / hard;
		if (Mathf.Abs (nowPercent) > 1) {
			isover = true;
		}
	}
}
