/*
 * When a collider belonging to the car enters, this stops the car and then calls InGame.Finish.
 */
using UnityEngine;

public class FinishDoor : MonoBehaviour {

	void OnTriggerEnter(Collider other)
	{
		if (InGame.single.IsChildOfCar (other.transform)) {
			InGame.single.GetCarInput().StopCar();

			InGame.single.Finish();
		}
	}
}
