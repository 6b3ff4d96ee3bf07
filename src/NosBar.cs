/*
 * Draws the nitro bar from the target set by SetValue. A rise eases nowValue toward the target at
 * 1 unit per second. A drop snaps to the target and starts a looping white flash, which stops once
 * the value holds or rises. The width is 310 times nowValue, so the value is expected to lie in
 * 0..1.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class NosBar : MonoBehaviour
{
    public Image valueBar;

    private float targetValue;

    private float nowValue;

    private Color oldColor;

    private bool isColorChange = false;


    void Start()
    {
        oldColor = valueBar.color;
    }

    public void SetValue(float value)
    {
        this.targetValue = value;
    }

    private void StartChangeColor()
    {
        isColorChange = true;
        valueBar.color = oldColor;
        valueBar.DOColor(Color.white, 0.3f).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo);
    }

    private void StopChangeColor()
    {
        // An endless loop has no end to complete to, so the colour is set back to oldColor.
        valueBar.DOKill(true);
        valueBar.color = oldColor;
        isColorChange = false;
    }

    void Update()
    {
        // Equal values count as rising, so the flash stops as soon as the target stops falling.
        if (nowValue <= targetValue)//drif 增加时  
        {
            nowValue = Mathf.MoveTowards(nowValue, targetValue, 1 * Time.deltaTime);

            if (isColorChange)
            {
                StopChangeColor();
            }
        }
        else//reduce  
        {
            if (isColorChange == false)
            {
                StartChangeColor();
            }
            nowValue = targetValue;
        }


        // For example, 0.5 gives a bar 155 wide.
        valueBar.rectTransform.sizeDelta = new Vector2(310 * nowValue, 16.6f);
    }
}
