// Stand-in for the SwiftShadow blob-shadow package: a plain Behaviour that can be enabled and
// disabled; it casts no shadow.
using UnityEngine;

public class SwiftShadow : MonoBehaviour
{
}
