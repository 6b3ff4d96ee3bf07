using UnityEngine;
using GameDataEditor;
using DG.Tweening;

/// <summary>
/// Collectible star that bobs and spins continuously. On the car's first entry it adds a star and
/// its score, plays a sound, spawns a particle effect and removes itself.
/// </summary>
public class Star : MonoBehaviour {
    // Use this for initialization
    public int score;
    public float delay;
    public ParticleSystem par;
    public bool isUse;
    void Start () {
        GameDataEditor.GDERoadPropsData gdp;
        Main.Sington().GetGameDate().TryGetCustom("star", out gdp);
        // With no record the inspector score is kept.
        if (gdp != null)
        {
            score = gdp.score;
        }
        transform.DOMoveY(0.5f, 0.5f).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo).SetRelative();
        // The delay offsets when spinning starts, so stars need not turn in step.
        transform.DORotate(new Vector3(360, 0, 0), 1, RotateMode.LocalAxisAdd).SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart).SetDelay(delay);
    }
    void OnTriggerEnter(Collider other)
    {
        if(isUse)
        {
            return;
        }
        if (InGame.single.IsChildOfCar(other.transform))
        {
            // Set first so another car collider entering before Destroy takes effect is ignored.
            isUse = true;
            InGame.single.AddStar();
            InGame.single.ChangeScore(score);
            LANVOZASound.Single().Play2DSound("EatStar", 1, 1);
            Instantiate(par, transform.position,transform.rotation);
            Destroy(gameObject);
        }
    }
}
