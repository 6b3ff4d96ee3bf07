using UnityEngine;

/// <summary>
/// Passes speedLimit to the controller's SubCarSpeed whenever a collider tagged CarBody enters the
/// trigger.
/// </summary>
public class SpeedLimit : MonoBehaviour
{

    public float speedLimit = 40;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "CarBody")
        {
            InGame.single.SubCarSpeed(speedLimit);
        }
    }
}
