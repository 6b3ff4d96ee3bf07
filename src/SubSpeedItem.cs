using UnityEngine;

/// <summary>
/// Obstacle that plays a hit sound and slows the car by speed on every car contact; it has no
/// one-time guard, so repeated hits keep slowing it.
/// </summary>
public class SubSpeedItem : ToBreakItem {
    public float speed = 10;
    // Use this for initialization
	void Start () {
	
	}
	
 
    void OnCollisionEnter(Collision collision)
    {
        if (InGame.single.IsChildOfCar(collision.collider.transform))
        {
            LANVOZASound.Single().PlaySound("carbodyHit", transform.position, transform);
            InGame.single.SubCarSpeed(speed);
        }
    }
}
