/*
 * Logs the enter and exit messages that an AreaTrigger on the same GameObject sends, numbering
 * them with a shared counter; stay messages are ignored.
 */
using UnityEngine;

public class DemoTrigger : MonoBehaviour
{
    int counter=0;

    public void OnAreaTriggerEnter(Collider other)
    {
        Debug.Log(string.Format("{0} Area Enter: {1} {2}", counter++, other.name, other.transform.position));
    }

    public void OnAreaTriggerExit(Collider other)
    {
        Debug.Log(string.Format("{0} Area Exit: {1} {2}", counter++, other.name, other.transform.position));
    }

    public void OnAreaTriggerStay(Collider other)
    {
    }
}
