using UnityEngine;

public class CameraScale : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Fixes the aspect at about 5:3, whatever the screen shape.
		camera.aspect = 1.66666f;
	}

	
}
