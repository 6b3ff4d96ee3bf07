/*
 * An empty component; it adds nothing but its presence.
 */
using UnityEngine;

namespace Cubemapper {
    public class CubemapNodeContainer : MonoBehaviour {
    }
}
