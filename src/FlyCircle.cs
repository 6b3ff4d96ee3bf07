/*
 * Hovering prop with two spinning rotors that pays out in two ways. Passing through its trigger
 * counts a stunt once. Hitting its solid collider scores it as broken, turns its child bodies into
 * physics pieces flung along the car's motion and stops every tween. Start overwrites the
 * inspector reward values with two game-data records. isUse is shared, so after a hit the stunt
 * trigger no longer pays.
 */
using UnityEngine;
using GameDataEditor;
using DG.Tweening;

public class FlyCircle : MonoBehaviour {
    public Transform lFly;
    public Transform rFly;
    public bool isUse = false;
    public string stuntInfo;
    public string breakInfo;
    public GameObject[] bodylist;
    public float tnosValue = 1;
    public int tscore = 10;
   public int tpoint = 1;

   public float bnosValue = 1;
   public int bscore = 10;
    public int bpoint = 1;
    
    // Use this for initialization
    void Start ()
    {
        // The b* fields and breakInfo come from the road-prop record; the t* fields and stuntInfo
        // come from the special-stunt record.
        GameDataEditor.GDERoadPropsData gdpp;
        Main.Sington().GetGameDate().TryGetCustom("aerobat", out gdpp);
        GameDataEditor.GDESpecialStuntDataData gdpd;
        Main.Sington().GetGameDate().TryGetCustom("id553", out gdpd);
        
        bscore = gdpp.score;
        bnosValue = gdpp.nosadd;
        bpoint = gdpp.point;

        tscore = gdpd.score;
        tnosValue = gdpd.nosadd;
        tpoint = gdpd.point;

        breakInfo = gdpp.name;
        stuntInfo = gdpd.name;
       
        // Each rotor adds 360 degrees about its local Y every 0.3 s, looping forever at constant
        // speed.
        lFly.DOLocalRotate(new Vector3(0, 360, 0), 0.3f, RotateMode.LocalAxisAdd).SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart);
        rFly.DOLocalRotate(new Vector3(0, 360, 0), 0.3f, RotateMode.LocalAxisAdd).SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart);

        // Relative yoyo: rises 2 units over 1 s, comes back down, and repeats endlessly.
        transform.DOMoveY(2, 1).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo).SetRelative();
    }
    void OnCollisionEnter(Collision collision)
    {
        if (InGame.single.IsChildOfCar(collision.collider.transform))
        {
            LANVOZASound.Single().PlaySound("MetalHit", transform.position, transform);
            InGame.single.DestroyItem(bscore, bnosValue, bpoint, breakInfo, 0);
            // Removing the parent body lets each child fall on its own once it gets a Rigidbody
            // below.
            Destroy(rigidbody);
            for (int i = 0; i < bodylist.Length; i++)
            {
                GameObject gmx = bodylist[i];
                // Pieces get a Rigidbody only at break time, so until then they move with the
                // parent.
                gmx.AddComponent<Rigidbody>();
                gmx.rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
                
                gmx.rigidbody.maxAngularVelocity = 100;
                gmx.rigidbody.velocity = InGame.single.GetCarInput().rigidbody.velocity +
                    InGame.single.GetCarInput().rigidbody.velocity.normalized * Random.Range(10, 20);
                gmx.rigidbody.angularVelocity = new Vector3(Random.Range(10, 20), Random.Range(10, 20), Random.Range(10, 20));
            }
            isUse = true;
             // Killing the looping tweens stops the rotors and hover, which would otherwise keep
             // moving the transforms left behind.
             lFly.DOKill(false);
                rFly.DOKill(false);
                transform.DOKill(false);
        }
    }
    void OnTriggerEnter(Collider other)
    {
        if (isUse)
        {
            return;
        }
        if(InGame.single.IsChildOfCar(other.transform))
        {
            InGame.single.DoStunt(tscore, tnosValue, tpoint, stuntInfo, 0);
            // One-shot; later entries return early.
            isUse = true;
        }
    }
}
