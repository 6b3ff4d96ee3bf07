/*
 * Plays its particle burst and an explosion sound each time part of the car enters the trigger; it
 * has no one-shot guard.
 */
using UnityEngine;

public class ExpoCan : MonoBehaviour {

	void OnTriggerEnter(Collider other)
	{
        if (InGame.single.IsChildOfCar(other.transform))
        {
            GetComponent<ParticleSystem>().Play();
            LANVOZASound.Single().PlaySound("Expo", transform.position, transform);
        }
	}
}
