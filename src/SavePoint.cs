/*
 * When a CarBody enters, makes savePoint the current save point in InGame.
 */
using UnityEngine;

public class SavePoint : MonoBehaviour {
	public	Transform savePoint;

	// Use this for initialization
	void Start () {

	
	}

	void OnTriggerEnter(Collider other) {

				if (other.gameObject.tag == "CarBody") {
						InGame.single.SetSavePoint (savePoint);
				}
		}

	
}
