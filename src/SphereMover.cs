using UnityEngine;

public class SphereMover : MonoBehaviour {
    public float radius = 10f;
    float inc;

	// Use this for initialization
	void Start () {
        inc = 0f;
	}
	
	// Update is called once per frame
	void Update () {
        inc += 0.025f;

        // Keeps the angle in one turn. At 0.025 per frame, a lap takes about 251 frames.
        if (inc > 2f * Mathf.PI) inc -= 2f * Mathf.PI;

        transform.position = new Vector3( Mathf.Sin(inc) * radius, 5, Mathf.Cos(inc) * radius);
	}
}
