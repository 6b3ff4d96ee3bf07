using UnityEngine;

/// <summary>
/// Holds per-surface inspector settings only, with no behaviour: a change percentage, a dust flag
/// and a particle name.
/// </summary>
public class Ground : MonoBehaviour
{
    public float changePercent = -0.1f;
    public bool raiseDust = true;
    public string parName = string.Empty;
}
