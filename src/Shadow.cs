using UnityEngine;

public class Shadow : MonoBehaviour {

	public Transform target;
	public Vector3   offset;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void LateUpdate () {
		transform.position = target.position + offset;
		// Lies flat facing down and turns only with the target's heading.
		transform.eulerAngles = new Vector3(90,target.eulerAngles.y,0);
	}
}
