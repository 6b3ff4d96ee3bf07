/*
 * One sliding stunt message. Show sets the text and slides the bar 334 units left. An ordinary
 * message then calls Hide. A drift or balance message is marked iskeep, and Update rewrites it
 * each frame from InGame's live score until that stunt ends, then calls Hide. Hide fades the text
 * after 1 s and sets isDispose, which StuntInfoPanel polls in order to destroy the bar.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class StuntInfoBar : MonoBehaviour
{
    public Text text;

    public bool isDispose;

    private bool isdrift;

    private bool isbalance;

    public bool iskeep;

    private void Start()
    {
        
    }

    /// <summary>  
    /// 显示信息  
    /// </summary>  
    public void Show(string info,bool drift=false,bool balance=false)
    {
        isdrift = drift;
        isbalance = balance;
       
        text.text = info;
        if (isdrift||isbalance)
        {
            iskeep = true;
            // SetRelative moves by -334 from the current x; for example, a bar placed at 800 ends
            // at 466.
            transform.DOLocalMoveX(-334f, 0.5f).SetRelative().SetEase(Ease.OutBack);
        }
        else
        {
            transform.DOLocalMoveX(-334f, 0.5f).SetRelative().SetEase(Ease.OutBack).OnComplete(Hide);
        }
    }


    public void Hide()
    {
       

        text.DOFade(0, 0.5f).OnComplete(Dispose).SetDelay(1f);
    }

    private void Update()
    {
        // Reset every frame, so any other change to the rotation is overwritten.
        transform.localEulerAngles=new Vector3(0,40,-3);
        if (isdrift)
        {
            if (InGame.single.IsDrifting())
            {
                text.text = "漂移\n+" + InGame.single.GetDriftScore();
            }
            else
            {
                // A drift that ends against a wall shows a red failure text before fading.
                if (InGame.single.IsDriftingHitWall())
                {
                    text.text = "漂移失败\n";
                    text.color=Color.red;
                }
                isdrift = false;
                Hide();
            }
        }

        if (isbalance)
        {
            if (InGame.single.GetIsTilting())
            {
                text.text = "单轮着地\n+" + InGame.single.GetTiltScore();
            }
            else
            {
                isbalance = false;
                Hide();
            }
        }
    }

    private void Dispose()
    {
        isDispose = true;
    }

}
