/*
 * Passes itself to InGame when a CarBody enters and asks InGame to remove a road trigger on exit.
 */
using UnityEngine;

public class RoadTrigger : MonoBehaviour {

	void OnTriggerEnter(Collider other) { 
		if (other.gameObject.tag == "CarBody") {
			
			InGame.single.AddNewRoadTrigger(this);
			
		}
			}

		void OnTriggerExit(Collider other) {
				if (other.gameObject.tag == "CarBody") {
					
					InGame.single.RemoveRoadTrigger();
					
				}
		}
	
	
}
