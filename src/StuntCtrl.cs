/*
 * Runs airborne stunts as DOTween rotations of this object. StartStunt picks one of four
 * configured stunts by index, and PlayStunt maps the name to a rotation, a minimum run time and a
 * ground-release flag. Every tween carries the id "Stunt" so CancelStunt and StuntOverNow can kill
 * it. StuntOver runs when a tween completes, or when StuntOverNow cuts one short after enough
 * time. It counts the stunt, reports score and nitro to InGame and restores the rotating camera.
 * IsBadLand tells callers whether a landing came too early and sets clearData so the chain resets
 * after the next payout.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System;

public class StuntCtrl : MonoBehaviour
{
	/// <summary>
	/// Each stuntN name must match a case label in PlayStunt; an unmatched name starts no rotation
	/// and never sets isStunting.
	/// </summary>
	public string stunt0 = "前滚翻";
	public float stunt0Time = 0.5f;
	public string stunt1 = "后滚翻";
	public float stunt1Time = 0.5f;
	public string stunt2 = "左回旋";
	public float stunt2Time = 0.5f;
	public string stunt3 = "右回旋";
	public float stunt3Time = 0.5f;
	public float addNos0=1f;
	public float addNos1=1f;
	public float addNos2=1f;
	public float addNos3=1f;
	public int score0=1;
	public int score1=1;
	public int score2=1;
	public int score3=1;
	/// <summary>
	/// Guards StartStunt against overlap; PlayStunt sets it, and StuntOver, StuntOverNow and
	/// CancelStunt clear it.
	/// </summary>
	public bool isStunting;
	private bool isReleaseGround;
	/// <summary>
	/// completeTime counts seconds since the current stunt began; needcompleteTime is the part of
	/// tTime a stunt must run before an early stop still pays.
	/// </summary>
	private float completeTime;
	private float needcompleteTime;
	private float  nosAdd;
	private int scoreAdd;
	/// <summary>
	/// Counts consecutive paid stunts for DoFlyStunt; it resets through clearData, IsBadLand while
	/// idle, or CancelStunt.
	/// </summary>
	public int stuntCount=0;
	public  bool clearData=false;
	public ParticleSystem stuntOverEffect;
	public int nowStunt;

	/// <summary>
	/// Pitch for the ShowStuntEffect sound; each reset path sets it back to 1.
	/// </summary>
	private float pitch=1f;

	static Dictionary<string ,int> bz;

	public enum StuntType
	{
		fx360,
		bx360,
		rz360,
		lz360,
		ry360,
		ly360,	
	}

	public void StartStunt(int index = 0 )
	{
		// A request while a stunt is running is ignored.
		if(isStunting) return;
		clearData=false;
		// Stunts start only in the air; on the ground this returns before nowStunt changes, though
		// clearData was already cleared.
		if(InGame.single.GetCarInput().IsGround())
		{
			return;
		}
		nowStunt = index;
		// An index outside 0–3 matches no case, so nothing plays but nowStunt keeps that index.
		switch (index) {
		case 0:
			PlayStunt (stunt0,stunt0Time,addNos0,score0);
			break;
		case 1:
			PlayStunt (stunt1,stunt1Time,addNos1,score1);
			break;
		case 2:
			PlayStunt (stunt2,stunt2Time,addNos2,score2);
			break;
		case 3:
			PlayStunt (stunt3,stunt3Time,addNos3,score3);
			break;
		}
	}


	public bool IsBadLand()
	{
		// While a stunt runs, this marks clearData and reports a bad landing only for a
		// ground-release stunt that has not reached its needed time. Example: a flip with tTime
		// 0.5 needs 0.25 s, so landing at completeTime 0.2 returns true.
		if(isStunting)
		{
			clearData = true;
			if(isReleaseGround && completeTime<needcompleteTime)
			{
				return true;
			}
			
		}
		else
		{
			// With no stunt running, the chain counters reset at once.
			clearData=false;
			completeTime=0;		
			stuntCount=0;
			pitch=1;
		}

		return false;
	}

	void Update () 
	{
		// The timer runs every frame; PlayStunt zeroes it at each start, and it stops growing at
		// 10 s.
		if(completeTime < 10)
			completeTime += Time.deltaTime;
	}

	void PlayStunt(string tStunt,float tTime,float completeNosAdd,int addscore)
	{
		switch (tStunt) {
		case "前滚翻":
			// LocalAxisAdd adds a full turn to the current rotation, so the object ends at its
			// start orientation; OnComplete(StuntOver) is what pays the stunt.
			transform.DORotate (new Vector3 (360f, 0f, 0f), tTime, RotateMode.LocalAxisAdd).SetEase (Ease.OutSine).OnComplete(StuntOver).SetId("Stunt");
			isStunting = true;
			// Flips and rolls set isReleaseGround, which makes an early landing or cut-short stunt
			// forfeit its reward; spins clear it.
			isReleaseGround = true;
			completeTime = 0;
			// Example: tTime 0.5 gives 0.25 s. Double turns need 0.75 of tTime, spins 0.7 or 0.85,
			// and inverted spins 0.8.
			needcompleteTime = tTime * 0.5f;
			InGame.single.SetNoUseRotateCamera ();
			break;
		case "后滚翻":
			transform.DORotate (new Vector3 (-360f, 0f, 0f), tTime, RotateMode.LocalAxisAdd).SetEase (Ease.OutSine).OnComplete(StuntOver).SetId("Stunt");
			InGame.single.SetNoUseRotateCamera ();
			isReleaseGround = true;
			completeTime = 0;
			needcompleteTime = tTime * 0.5f;
			isStunting = true;
			break;
		case "连续前滚翻":
			transform.DORotate (new Vector3 (720f, 0f, 0f), tTime, RotateMode.LocalAxisAdd).SetEase (Ease.OutSine).OnComplete(StuntOver).SetId("Stunt");
			isStunting = true;
			isReleaseGround = true;
			completeTime = 0;
			needcompleteTime = tTime * 0.75f;
			InGame.single.SetNoUseRotateCamera ();
			break;
		case "连续后滚翻":
			transform.DORotate (new Vector3 (-720f, 0f, 0f), tTime, RotateMode.LocalAxisAdd).SetEase (Ease.OutSine).OnComplete(StuntOver).SetId("Stunt");
			isStunting = true;
			isReleaseGround = true;
			completeTime = 0;
			needcompleteTime = tTime * 0.75f;
			InGame.single.SetNoUseRotateCamera ();
			break;
		case "右桶滚":
			transform.DORotate (new Vector3 (0f, 0f,360), tTime, RotateMode.LocalAxisAdd).SetEase (Ease.OutSine).OnComplete(StuntOver).SetId("Stunt");
			InGame.single.SetNoUseRotateCamera ();
			completeTime = 0;
			needcompleteTime = tTime * 0.7f;
			isReleaseGround = true;
			isStunting = true;
			break;
		case "左桶滚":
			transform.DORotate (new Vector3 (0f, 0f,-360), tTime, RotateMode.LocalAxisAdd).SetEase (Ease.OutSine).OnComplete(StuntOver).SetId("Stunt");
			InGame.single.SetNoUseRotateCamera ();
			completeTime = 0;
			needcompleteTime = tTime * 0.7f;
			isReleaseGround = true;
			isStunting = true;
			break;
		case "右回旋":
			transform.DORotate (new Vector3 (0f, 360f, 0f), tTime, RotateMode.LocalAxisAdd).SetEase (Ease.OutSine).OnComplete(StuntOver).SetId("Stunt");
			InGame.single.SetNoUseRotateCamera ();
			completeTime = 0;
			needcompleteTime = tTime * 0.7f;
			// Spins leave isReleaseGround false, so IsBadLand never flags them and StuntOverNow
			// always pays them.
			isReleaseGround = false;
			isStunting = true;
			break;
		case "连续左回旋":
			transform.DORotate (new Vector3 (0f, 720f, 0f), tTime, RotateMode.LocalAxisAdd).SetEase (Ease.OutSine).OnComplete(StuntOver).SetId("Stunt");
			InGame.single.SetNoUseRotateCamera ();
			completeTime = 0;
			needcompleteTime = tTime * 0.85f;
			isReleaseGround = false;
			isStunting = true;
			break;
		case "连续右回旋":
			transform.DORotate (new Vector3 (0f, -720f, 0f), tTime, RotateMode.LocalAxisAdd).SetEase (Ease.OutSine).OnComplete(StuntOver).SetId("Stunt");

			InGame.single.SetNoUseRotateCamera ();
			completeTime = 0;
			needcompleteTime = tTime * 0.85f;
			isReleaseGround = false;
			isStunting = true;
			break;
		case "左回旋":
			transform.DORotate (new Vector3 (0f, -360f, 0f), tTime, RotateMode.LocalAxisAdd).SetEase (Ease.OutSine).OnComplete(StuntOver).SetId("Stunt");

			InGame.single.SetNoUseRotateCamera ();
			completeTime = 0;
			needcompleteTime = tTime * 0.7f;
			isReleaseGround = false;
			isStunting = true;
			break;
		case "倒立右回旋":
			// The sequence makes a half turn on X (20% of tTime), a full turn on Y (50%), then
			// another half turn on X (30%), ending upright; the id and callback sit on the whole
			// sequence.
			var sequenceR = DOTween.Sequence();
			sequenceR.Append(transform.DORotate (new Vector3 (180f, 0f, 0f), tTime*0.2f, RotateMode.LocalAxisAdd).SetEase (Ease.Linear));
			sequenceR.Append(transform.DORotate (new Vector3 (0f, 360f, 0f), tTime*0.5f, RotateMode.LocalAxisAdd).SetEase (Ease.Linear));
			sequenceR.Append(transform.DORotate (new Vector3 (180f, 0f, 0f), tTime*0.3f, RotateMode.LocalAxisAdd).SetEase (Ease.OutSine));
			sequenceR.SetId ("Stunt").OnComplete(StuntOver);
			InGame.single.SetNoUseRotateCamera ();
			completeTime = 0;
			needcompleteTime = tTime*0.8f;
			isReleaseGround = true;
			isStunting = true;
			break;
		case "倒立左回旋":
			var sequenceL = DOTween.Sequence();
			sequenceL.Append(transform.DORotate (new Vector3 (-180f, 0f, 0f), tTime*0.2f, RotateMode.LocalAxisAdd).SetEase (Ease.Linear));
			sequenceL.Append(transform.DORotate (new Vector3 (0f, -360f, 0f), tTime*0.5f, RotateMode.LocalAxisAdd).SetEase (Ease.Linear));
			sequenceL.Append(transform.DORotate (new Vector3 (-180f, 0f, 0f), tTime*0.3f, RotateMode.LocalAxisAdd).SetEase (Ease.OutSine));
			sequenceL.SetId ("Stunt").OnComplete(StuntOver);
			InGame.single.SetNoUseRotateCamera ();
			completeTime = 0;
			needcompleteTime = tTime*0.8f;
			isReleaseGround = true;
			isStunting = true;
			break;
		// An unknown name creates no tween, so StuntOver is never reached for it.
		default:
			break;
		}
		// StuntOver reads these stored values when it pays out.
		scoreAdd=addscore;
		nosAdd = completeNosAdd;


		LANVOZASound.Single().Play2DSound("startStunt",1f,1f,0,0);
	}

	public void CancelStunt()
	{

		// DOTween.Kill drops the tween without firing OnComplete, so a cancelled stunt pays
		// nothing.
		InGame.single.SetUseRotateCamera ();
		isStunting = false;
		DOTween.Kill("Stunt");
		clearData=false;
		stuntCount=0;
		completeTime=0;
		pitch=1;
	}

	public void ShowStuntEffect()
	{

		stuntOverEffect.Play ();
		LANVOZASound.Single().Play2DSound("Stunt",1f,pitch,0f,0);
	}

	/// <summary>
	/// This ends the stunt at once with the rotation left where it stopped. Spins always pay, and a
	/// ground-release stunt pays only if completeTime has reached needcompleteTime.
	/// </summary>
	public void StuntOverNow()
	{
		DOTween.Kill("Stunt");

		isStunting = false;
		if (isReleaseGround) {
			if (completeTime >= needcompleteTime) {
				StuntOver ();
			}
		}
		else {
			StuntOver ();
		}
	}

	public void StuntOver()
	{
		// The count rises before DoFlyStunt, so a lone stunt reports 1 and chained ones report 2,
		// 3 and so on.
		stuntCount++;
		InGame.single.SetUseRotateCamera ();
		InGame.single.DoFlyStunt (scoreAdd, nosAdd, 1,string.Empty,nowStunt,stuntCount);
		isStunting = false;
		stuntOverEffect.Play ();
		InGame.single.ChangeNosValue (nosAdd);
		// If IsBadLand set clearData during this stunt, the chain ends here after paying.
		if(clearData)
		{
			clearData=false;
			stuntCount=0;
			completeTime=0;
			pitch=1;
		}
	}

}
