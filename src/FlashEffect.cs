/*
 * Blinks every child renderer off and on a set number of times, each phase lasting flashRate
 * seconds, through chained Invoke calls; StartFlash restarts the sequence and StopFlash cancels
 * it, leaving everything visible.
 */
using UnityEngine;

public class FlashEffect : MonoBehaviour {

	//闪烁次数
	[Header("闪烁次数:")]
	public int flashTime = 8;          
	//闪烁间隔时间
	[Header("闪烁时间隔:")]
	public float flashRate = 0.1f;
	
	//闪烁的renders
	private Renderer[] renders;
	//控制变量
	private int  flashTimes =0;


	void Awake()
	{
		//获取renders
		renders = transform.GetComponentsInChildren<Renderer>();
	}


	private void SetRender(bool isShow)
	{
		for (int i=0; i<renders.Length; i++) {
			renders[i].enabled = isShow;
		}

	}
	public void StartFlash()
	{
		CancelInvoke ("ChangeToHit");
		CancelInvoke ("ChangeToShow");
		SetRender (true);
		//开始闪烁
		
		//开始定时调用
		Invoke ("ChangeToHit", flashRate);
		flashTimes = flashTime;
	}

	public void StopFlash()
	{

		CancelInvoke ("ChangeToHit");
		CancelInvoke ("ChangeToShow");

		SetRender (true);
	}
	
	//显示
	void ChangeToShow()		
	{
		//显示
		SetRender (true);
		flashTimes--;
		if (flashTimes > 0) {
			Invoke("ChangeToHit",flashRate);
		}
	}

	//隐藏
	void ChangeToHit()
	{

		// Hide schedules show and show schedules hide until flashTimes reaches 0, so flashTime 8
		// gives eight blinks.
		Invoke("ChangeToShow",flashRate);
		//隐藏
		SetRender (false);
	}
	
}
