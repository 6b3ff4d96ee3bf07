using UnityEngine;

/// <summary>
/// Single-use trigger child that reports the car's first entry to the Giant on its parent, then
/// destroys itself.
/// </summary>
public class GiantTrigger : MonoBehaviour {
    Giant giant;
    bool hasuse;
	// Use this for initialization
	void Start () {
        giant = transform.parent.GetComponent<Giant>();
	}
	void OnTriggerEnter(Collider other)
    {
        if (hasuse)
        {
            return;
        }
        if (InGame.single.IsChildOfCar(other.transform))
        {
            hasuse = true;
            // Destroy takes effect at frame end, so GiantAdd below still runs; hasuse blocks
            // repeat entries in the meantime.
            Destroy(gameObject);
            giant.GiantAdd();
        }
    }
}
