using UnityEngine;

/// <summary>
/// Crate that breaks on a fast hit, on contact with a kinematic car, or after being pushed for
/// breakTime seconds.
/// </summary>
public class Box : ToBreakItem
{

    //这个箱子破碎后会变成的块  
    public GameObject breakpice;



    //打破箱子需要的力（速度）  
    public float breakSpeed = 10f;

    //打破箱子需要的挤压时间  
    public float breakTime = 2f;

    //当前箱子受到的挤压次数  
    private int pressures;


    public string hitSound = "BoxCrash";

    void Start()
    {
        // Starting asleep keeps stacked crates from moving until something hits them.
        GetComponent<Rigidbody>().Sleep();
    }

    void OnEnable()
    {
        GetComponent<Rigidbody>().Sleep();
    }

    void Update()
    {
        // breakTime is never reset, so separate shorter pushes add up until it runs out.
        if (pressures > 0)
        {
            breakTime -= Time.deltaTime;

            // Break destroys the object at the end of the frame and ignores any later call.
            if (breakTime < 0)
            {
                Break();
            }
        }
    }

    /// <summary>  
    /// 打破这个箱子  
    /// </summary>  
    public override void Break()
    {
        // Destroy waits for the end of the frame, so a second call in this frame is ignored.
        if (isHit)
        {
            return;
        }
        isHit = true;
        ReduceCarSpeed();

        InGame.single.DestroyItem(score, nosValue, point, breakInfo);

      
        // Destroy takes effect after the frame, so transform is still valid for spawning the
        // pieces below.
        Destroy(this.gameObject);

        GameObject newBreak = Instantiate(breakpice, transform.position, transform.rotation) as GameObject;
        LANVOZASound.Single().PlaySound(hitSound, transform.position, newBreak.transform);
    }

    /// <summary>  
    /// 当有东西碰到该箱子  
    /// </summary>  
    void OnCollisionEnter(Collision collisionInfo)
    {
        // Only car parts count; pressures counts car colliders in contact, so it may exceed one.
        if (InGame.single.IsChildOfCar(collisionInfo.collider.transform))
        {
            pressures++;
        }
        else
        {
            return;
        }

        // A kinematic car always breaks the crate, because it has no physics speed to compare.
        if (collisionInfo.relativeVelocity.magnitude > breakSpeed || InGame.single.GetCarInput().GetComponent<Rigidbody>().isKinematic)
        {
            Break();
        }
    }

    void OnCollisionExit(Collision collisionInfo)
    {
        if (InGame.single.IsChildOfCar(collisionInfo.collider.transform))
        {
            pressures--;
        }
    }




}
