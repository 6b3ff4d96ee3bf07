/*
 * Pulses the scale between its start value and scaleValue, looping forever, unaffected by time
 * scale.
 */
using DG.Tweening;
using UnityEngine;

public class HoouseAdAnim : MonoBehaviour
{
    public float scaleValue = 1.1f;

    public float animatTime = 0.8f;

    void Start()
    {
        transform.DOScale(Vector3.one * scaleValue, animatTime).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo).SetUpdate(true);
    }
}
