using UnityEngine;
using DG.Tweening;

/// <summary>
/// Breakable object built from rigidbody parts. On the car's first entry into its trigger it scores
/// and drops its own body. Each part is then flung with the car's velocity plus random speed and
/// spin. Finally it disables its own colliders and slows the car.
/// </summary>
public class Plate : ToBreakItem
{
    public Rigidbody[] bodys;
    public bool isBreak = false;
    [Header("破坏脆片最大的旋转速度")]
    public float maxAngleSpeed = 50;
    [Header("破坏脆片飞出去的最大速度")]
    public float maxSpeed = 30;
    public string sound = "MetalHit";
    // Use this for initialization
    void Start()
    {
        // Gathered once at Start; parts added later are not included.
        bodys = transform.GetComponentsInChildren<Rigidbody>();
        rigidbody.Sleep();
    }
    void BreakBody()
    {
        // The shadow component is turned off only when one is present.
        if (gameObject.GetComponent<SwiftShadow>())
        {
            gameObject.GetComponent<SwiftShadow>().enabled = false;
        }
        InGame.single.DestroyItem(score, nosValue, point, breakInfo, 0);
        Destroy(rigidbody);
        LANVOZASound.Single().PlaySound(sound, transform.position, transform);
        // Set before the pieces fly so further trigger entries return early.
        isBreak = true;
        for (int i = 0; i < bodys.Length; i++)
        {
            bodys[i].isKinematic = false;
            bodys[i].GetComponent<Collider>().enabled = true;
            bodys[i].maxAngularVelocity = 100;
            bodys[i].velocity = InGame.single.GetCarInput().rigidbody.velocity +
                InGame.single.GetCarInput().rigidbody.velocity.normalized * Random.Range(10, maxSpeed);
            bodys[i].angularVelocity = new Vector3(Random.Range(10, maxAngleSpeed), Random.Range(10, maxAngleSpeed), Random.Range(10, maxAngleSpeed));
        }
        // The plate's own colliders are switched off so the car no longer meets the whole object;
        // the parts keep theirs, enabled above.
        Collider[] cx = GetComponents<Collider>();
        for (int i = 0; i < cx.Length; i++)
        {
            cx[i].enabled = false;
        }
        ReduceCarSpeed();
    }
    void OnTriggerEnter(Collider other)
    {
        if(isBreak)
        {
            return;
        }
        if (InGame.single.IsChildOfCar(other.transform))
        {
            BreakBody();
        }
    }
    void OnCollisionEnter(Collision collision)
    {
    }
}
