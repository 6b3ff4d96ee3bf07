/*
 * Breakable can that shatters on the first contact from the car. It awards the item's score
 * through the game controller, slows the car and swaps itself for a randomly chosen broken body.
 * That body is flung along the car's heading with random spin, then a hit sound plays and the can
 * removes itself.
 */
using UnityEngine;

public class Can : ToBreakItem
{
    /// <summary>
    /// Broken replacements to choose from; one is picked at random on each break, so the array
    /// needs at least one entry.
    /// </summary>
    public GameObject[] changeBodys;    //坏掉的身体
    public float minAngle = 10;
    public float maxAngle = 20;

    public float minspeed = 20;
    public float maxspeed = 30;

    // Use this for initialization
    void Start()
    {

    }
    void OnCollisionEnter(Collision collision)
    {
        // Destroy waits for the end of the frame, so only the first contact counts.
        if (isHit)
        {
            return;
        }
        if (InGame.single.IsChildOfCar(collision.collider.transform))
        {
            isHit = true;
            ReduceCarSpeed();
            InGame.single.DestroyItem(score, nosValue, point,breakInfo,0);
            // Integer Random.Range excludes its upper bound, so the index stays within
            // 0..Length-1.
            GameObject expBody = Instantiate(changeBodys[Random.Range(0, changeBodys.Length)],transform.position,transform.rotation)as GameObject;
            // The piece takes the car's velocity plus an extra minspeed..maxspeed along the car's
            // heading; e.g. a car moving 40 forward plus a roll of 25 gives 65.
            expBody.rigidbody.velocity = InGame.single.GetCarInput().rigidbody.velocity +
                InGame.single.GetCarInput().rigidbody.velocity.normalized * Random.Range(minspeed, maxspeed);
            // Unity clamps spin to a default of 7 rad/s, which would cut the 10..20 per-axis spin
            // below; raising the cap lets it through.
            expBody.rigidbody.maxAngularVelocity = 100;
            expBody.rigidbody.angularVelocity = new Vector3(Random.Range(minAngle, maxAngle), Random.Range(minAngle, maxAngle), Random.Range(minAngle, maxAngle));

            LANVOZASound.Single().PlaySound("Hitcan", transform.position, InGame.single.GetCarInput().transform, 1);
            Destroy(gameObject);
        }
    }
}
