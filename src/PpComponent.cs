/*
 * Empty component with no fields or methods that also runs in edit mode.
 */
using UnityEngine;

[System.Serializable, ExecuteInEditMode]
public class PpComponent : MonoBehaviour
{
}
