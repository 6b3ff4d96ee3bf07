/*
 * Obstacle car that breaks after the player's car has been touching it long enough. Each car
 * contact plays a sound and cuts the car's speed, and a counter tracks contacts that are still
 * ongoing. Once the accumulated contact time passes destoryTime, the normal mesh is hidden and the
 * broken one shown. The body is then flattened on Z and the item is scored once.
 */
using UnityEngine;
using DG.Tweening;

public class CarItem : ToBreakItem
{
    public GameObject breakBody;
    public GameObject nomralBody;
    public float speed = 10;
    public float destoryTime = 1;
    /// <summary>
    /// Count of car colliders currently touching: raised on enter, lowered on exit.
    /// </summary>
    int connectBody = 0;
    public float nowDestoryTime = 0;
    public bool isbreak = false;
    public float zScaleTo = 7.723498f;
    // Use this for initialization
    void Start()
    {
        breakBody.renderer.enabled = false;
        nomralBody.renderer.enabled = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (isbreak)
        {
            return;
        }
        if(connectBody>0)
        {
            // Time builds only while something touches, and it is never reset when contact ends,
            // so separate touches add up; e.g. two 0.6 s touches with destoryTime 1 break it.
            nowDestoryTime += Time.deltaTime;
            if(nowDestoryTime>destoryTime)
            {
                breakBody.renderer.enabled = true;
                nomralBody.renderer.enabled = false;
                LANVOZASound.Single().PlaySound("carbodyHit", transform.position, this.transform);
                // Set before scoring so Update and both collision handlers return early from now
                // on, making the break one-shot.
                isbreak = true;
                // A zero-duration tween applies the new Z scale immediately.
                transform.DOScaleZ(zScaleTo, 0);

                InGame.single.DestroyItem(score, nosValue, point, breakInfo,0);
            }
        }
    }
    void OnCollisionEnter(Collision collision)
    {
        if(isbreak)
        {
            return;
        }
        if (InGame.single.IsChildOfCar(collision.collider.transform))
        {
            connectBody++;
            LANVOZASound.Single().PlaySound("carbodyHit", transform.position, this.transform);
            // Runs for every new car collider that touches, so several colliders entering each cut
            // the speed.
            InGame.single.SubCarSpeed(speed);
        }
    }
    void OnCollisionExit(Collision collisionInfo)
    {
        if (isbreak)
        {
            return;
        }
        if (InGame.single.IsChildOfCar(collisionInfo.collider.transform))
        {
            connectBody--;
        }
    }

}
