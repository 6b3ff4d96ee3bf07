// Stand-in for the ad and billing SDK's component base (ZallalinComponent): a plain stand-in.
// The game overrides these callbacks; the SDK stand-in calls them only when a test completes a
// purchase or a video.
using UnityEngine;

public class ZallalinComponent : MonoBehaviour
{
    public virtual void BuySucceeded()
    {
    }

    public virtual void OnUnityVideoAdCompleted()
    {
    }
}
