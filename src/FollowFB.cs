using UnityEngine;

/// <summary>
/// Empty behaviour; attaching it adds nothing to the object it sits on.
/// </summary>
public class FollowFB : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
