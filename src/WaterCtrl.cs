/*
 * Each frame, returns the car to its save point once it sinks more than 10 units below this water.
 * On trigger entry, it plays a splash sound and particles at the surface.
 */
using UnityEngine;

public class WaterCtrl : MonoBehaviour {
	public ParticleSystem par;


	// Use this for initialization
	void Start () {

	
	}
	
	// Update is called once per frame
	void Update () {
		if (InGame.single.GetCarInput().transform.position.y < transform.position.y - 10) {
						InGame.single.BackSavePoint ();

				}
	}

	void OnTriggerEnter(Collider other){


			if (other) {
						LANVOZASound.Single ().PlaySound ("water", other.transform.position, transform, 1f, 1f);

						par.transform.position = other.transform.position;
						// The particles are kept at the water's height rather than the entering
						// object's height.
						par.transform.SetPY (transform.position.y);

						par.Play ();

						}
	}
}
