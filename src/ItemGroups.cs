using UnityEngine;

/// <summary>
/// Parent of grouped breakables. Break scores the group and slows the car only on its first call,
/// whichever member makes it.
/// </summary>
public class ItemGroups : ToBreakItem
{
    // Use this for initialization
    void Start()
    {

    }

    public override void Break()
    {
        if (isHit)
        {
            return;
        }
        isHit = true;
        InGame.single.DestroyItem(score, nosValue, point, breakInfo, 0);
        ReduceCarSpeed();
    }
}
