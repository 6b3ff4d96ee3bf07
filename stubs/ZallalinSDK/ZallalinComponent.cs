// Stand-in for the ad and billing SDK's component base (ZallalinComponent): a plain stand-in.
// The game overrides these callbacks; the SDK stand-in calls BuySucceeded only when a test
// completes a purchase, and never OnUnityVideoAdCompleted.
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
