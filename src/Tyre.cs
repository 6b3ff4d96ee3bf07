using UnityEngine;

/// <summary>
/// Tyre that reacts to the first car contact. On its own it scores and slows the car; inside a
/// group it breaks the parent group instead. Either way it is flung along the car's motion, spun
/// and given a mass of 1.
/// </summary>
public class Tyre : ToBreakItem
{
    public string sound = "TypeHit";
    public bool isInGroup = false;
    private ItemGroups groupParent;
    // Use this for initialization
    void Start()
    {
        if (isInGroup)
        {
            // The group must be the tyre's direct parent.
            groupParent = transform.parent.GetComponent<ItemGroups>();
        }
    }
    void OnCollisionEnter(Collision collision)
    {
        if (isHit)
        {
            return;
        }
        if (InGame.single.IsChildOfCar(collision.collider.transform))
        {
            if (!isInGroup)
            {
                InGame.single.DestroyItem(score, nosValue, point, breakInfo, 0);
                ReduceCarSpeed();
            }
            else
            {
                // Group Break pays only on its first call, so tyres sharing a group score together
                // once.
                groupParent.Break();
            }
            isHit = true;
            // A float range here gives a push anywhere in 10..20; the integer spin ranges below
            // give 10..19 per axis.
            rigidbody.velocity = InGame.single.GetCarInput().rigidbody.velocity +
                InGame.single.GetCarInput().rigidbody.velocity.normalized * Random.Range(10f, 20f);
            rigidbody.maxAngularVelocity = 100;
            rigidbody.angularVelocity = new Vector3(Random.Range(10, 20), Random.Range(10, 20), Random.Range(10, 20));

            LANVOZASound.Single().PlaySound(sound, transform.position, InGame.single.GetCarInput().transform);
            // Mass is lowered after the velocity is set, so the fling speed is unchanged and the
            // tyre is light in later collisions.
            rigidbody.mass = 1;
        }
    }
}
