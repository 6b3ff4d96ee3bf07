/*
 * Pause-menu chooser between two control types. The index starts from Main.ctrlType, Left and
 * Right step it, and Move slides the page, toggles the arrows and saves the choice back to Main.
 */
using DG.Tweening;
using UnityEngine;

public class PauseSetCtrl : MonoBehaviour
{
    public int index;

    public Transform page;

    public GameObject[] list;

    public GameObject left;
    public GameObject right;

    public float distance = 450;

    void Start()
    {

        index = Main.Sington().ctrlType;

        Move();
    }

    void Update()
    {

    }

    private void Move()
    {
        if (index == 0)
        {
            // SetUpdate(true) lets the slide play while the game's time scale is 0.
            page.DOLocalMoveX(-207f, 0.5f).SetUpdate(true).SetEase(Ease.OutExpo);
        }

        if (index == 1)
        {
            page.DOLocalMoveX(207f, 0.5f).SetUpdate(true).SetEase(Ease.OutExpo);
        }

        // Hiding the arrow at each end keeps Left and Right from stepping the index outside 0–1.
        if (index == 0)
        {
            left.SetActive(false);
            right.SetActive(true);
        }

        if (index == 1)
        {
            left.SetActive(true);
            right.SetActive(false);
        }

        Main.Sington().ctrlType = index;
        Main.Sington().Save();
    }

    public void Right()
    {
        index = index + 1;

        Move();
    }

    public void Left()
    {
        index = index - 1;
        Move();

    }


}
