using UnityEngine;

public class RotateCamera : MonoBehaviour
{

    // Use this for initialization
    private void Start()
    {

    }

    // Update is called once per frame
    private void Update()
    {
        // Turns about the Y axis at 10 degrees per second, whatever the frame rate.
        transform.Rotate(0, 10 * Time.deltaTime, 0);
    }
}
