using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

/// <summary>
/// A panel shown and hidden by its GameObject's name: it scales up to one to show and down to zero to hide. The
/// tweens ignore Time.timeScale, so a panel shows while the game is paused.
/// </summary>
public class UITween : MonoBehaviour
{
    static readonly List<UITween> panels = new List<UITween>();

    public float duration = 0.3f;

    void Awake()
    {
        if (!panels.Contains(this))
        {
            panels.Add(this);
        }
    }

    void OnDestroy()
    {
        panels.Remove(this);
    }

    static List<UITween> Find(string key)
    {
        List<UITween> found = new List<UITween>();
        // Panels of an earlier run that are gone compare equal to null.
        panels.RemoveAll(p => p == null);
        foreach (UITween p in panels)
        {
            if (p.gameObject.name == key)
            {
                found.Add(p);
            }
        }
        if (found.Count == 0)
        {
            Debug.Log("UITween: no panel named " + key);
        }
        return found;
    }

    public static void ShowTween(string key)
    {
        foreach (UITween p in Find(key))
        {
            p.transform.DOKill();
            p.transform.DOScale(Vector3.one, p.duration).SetUpdate(true).SetEase(Ease.OutBack);
        }
    }

    public static void HideTween(string key)
    {
        foreach (UITween p in Find(key))
        {
            p.transform.DOKill();
            p.transform.DOScale(Vector3.zero, p.duration).SetUpdate(true).SetEase(Ease.InOutSine);
        }
    }

    public static void SetTweenHide(string key)
    {
        foreach (UITween p in Find(key))
        {
            p.transform.DOKill();
            p.transform.localScale = Vector3.zero;
        }
    }
}
