/*
 * Reports a CarBody-tagged collider entering or leaving this trigger to InGame through AddOutSide
 * and ReduceOutSide.
 */
using UnityEngine;

public class OutSideTriger : MonoBehaviour {

	void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag == "CarBody") {
				    InGame.single.AddOutSide ();
					Debug.Log ("outside");
		}
	}


		void OnTriggerExit(Collider other) {
				if (other.gameObject.tag == "CarBody") {
					    InGame.single.ReduceOutSide();
					Debug.Log ("inside");
				}
		}	
	

}
