/*
 * Switches the camera while a collider tagged CarBody is inside this trigger. In the default mode
 * it asks InGame to turn the named camera on at entry and off at exit. In fixed mode it plays a
 * cheer, disables the game camera component and, each frame, places that camera's transform at
 * cameraPoint aimed at the car until exit re-enables it.
 */
using UnityEngine;

public class CameraTrigger : MonoBehaviour {

	public bool useFixedCamera = false;
	public string CameraName="Car1";
	public Transform cameraPoint;
	Transform usecamera;

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "CarBody") {
			if (!useFixedCamera ) {
				InGame.single.SetCameraIndex (CameraName,1,true);
			} else {
				LANVOZASound.Single().Play2DSound("cheer",1,1,0,0);
				// The transform is cached before the component is disabled, so Update can keep
				// moving it.
				usecamera = InGame.single.GetCamera().transform;
				InGame.single.GetCamera().enabled=false;
			}
		}
	}

	void OnTriggerExit(Collider other)
	{
		if(other.gameObject.tag == "CarBody")
		{
			if (!useFixedCamera) {
				InGame.single.SetCameraIndex (CameraName,1,false);
			} else {
				InGame.single.GetCamera().enabled=true;
				// Clearing the cache stops Update from moving the camera.
				usecamera = null;
			}
		}
	}

	void Update()
	{
		if (useFixedCamera && usecamera) {
			usecamera.transform.position = cameraPoint.position;
			usecamera.LookAt(InGame.single.GetCarInput().transform);
		}
	}

	void OnDrawGizmos()
	{
		Gizmos.color = Color.yellow;
		if (cameraPoint != null) Gizmos.DrawSphere (cameraPoint.position, 0.3f);
	}
	void OnDrawGizmosSelected()
	{
		Gizmos.color = Color.yellow;
		if (cameraPoint != null) Gizmos.DrawSphere (cameraPoint.position, 0.3f);
		Gizmos.color = new Color (1,1,0,0.5f);
		// This needs a BoxCollider here; the cube ignores the object's rotation and scale.
		Gizmos.DrawCube (this.transform.position + GetComponent<BoxCollider>().center,GetComponent<BoxCollider>().size);
	}

}
