using UnityEngine;

/// <summary>
/// Also runs in the editor, so both targets must be assigned or Update throws every frame.
/// </summary>
[ExecuteInEditMode]
public class LookTarget : MonoBehaviour {

	public  Transform target;
	public  Transform positionTarget;
	public  Vector3   positionOffset;
	public  Vector3  rotateOffeset;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
			transform.position = positionTarget.TransformPoint (positionOffset);
			transform.LookAt (target);	

		// The offset is applied after LookAt, in local axes.
		transform.Rotate (rotateOffeset);
	}
}
