/*
 * Puts the rigidbody to sleep on Start, so it rests until something wakes it.
 */
using UnityEngine;

public class ViewObject : MonoBehaviour
{

    private void Start()
    {
        GetComponent<Rigidbody>().Sleep();
    }

    
}
