/*
 * Alternates the renderer's main texture between p0 and p1 every changeTime seconds.
 */
using UnityEngine;

public class PeopleStage : MonoBehaviour {
	public Texture p0;
	public Texture p1;
	public float changeTime=0.1f;
	int nowIndex=0;
	// Use this for initialization
	void Start () {
		Invoke ("ChangeTexture", changeTime);
	
	}

	void ChangeTexture(){
		if (nowIndex == 0) {
			renderer.material.SetTexture("_MainTex",p0);
			nowIndex=1;

				} else {
			renderer.material.SetTexture("_MainTex",p1);
			nowIndex=0;
		}

		// Rescheduling after each swap keeps the cycle running, and a changed changeTime applies
		// from the next swap.
		Invoke ("ChangeTexture", changeTime);
	
	}
}
