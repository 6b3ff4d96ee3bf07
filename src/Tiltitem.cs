using UnityEngine;

/// <summary>
/// Trigger that starts a tilt move, passing its rotation, height, side, distance and speed. An
/// editor gizmo shows the tilt distance ahead of it.
/// </summary>
public class Tiltitem : MonoBehaviour {
    public bool isleft = true;
    public float distance = 10;
    public float speed = 10;
    public float yPosition = 0.1f;
    public float nosValue = 1;
    public int score = 10;
   
	// Use this for initialization
	void Start () {
	
	}
	// Update is called once per frame
	void Update () {
	
	}
    void OnTriggerEnter(Collider other)
    {
        // No car check here, so any collider entering starts the tilt.
        InGame.single.StartTilt(transform.eulerAngles, yPosition, isleft, distance,speed);
    }
    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        // A red line in the scene view marks distance along the forward axis.
        Gizmos.DrawLine(transform.position,transform.position + transform.forward * distance);
    }
}
