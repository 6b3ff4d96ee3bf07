/*
 * Switches the garage's tabbed panels. tags and panels are parallel arrays. The selected tag is
 * shown and moved under fPage, the others are hidden and moved under bPage, and the sidebar is
 * hidden on tab 0. Every switch ends by sending OnChangePageAtGarage up the hierarchy. SetLock and
 * SetUnLock both reset to tab 0, and after SetLock, SetPage does nothing until SetUnLock is
 * called.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdatePanel : MonoBehaviour
{
    /// <summary>
    /// panels needs an entry for every index of tags, or the loops throw IndexOutOfRangeException.
    /// </summary>
    public Image[] tags;
    public GameObject[] panels;
    public RectTransform bPage;
    public RectTransform fPage;
    public CarPartItemsCtrl tyre;
    public CarPartItemsCtrl nos;
    public CarPartItemsCtrl engine;
    public CarPartItemsCtrl carpaint;
    public GameObject sideBar;
    public int nowTag;
    public bool islock;
    // Use this for initialization
    private void Start()
    {

    }

    // Update is called once per frame
    private void Update()
    {

    }

    /// <summary>
    /// Locks on tab 0, so SetPage calls are ignored until SetUnLock runs.
    /// </summary>
    public void SetLock()
    {
        islock = true;
        nowTag = 0;
        for (int i = 0; i < tags.Length; i++)
        {
            if (i == nowTag)
            {
                tags[i].GetComponent<Image>().enabled = true;
                tags[i].rectTransform.SetParent(fPage);
                panels[i].SetActive(true);
            }
            else
            {
                tags[i].GetComponent<Image>().enabled = false;
                tags[i].rectTransform.SetParent(bPage);
                panels[i].SetActive(false);
            }
        }
        if (nowTag == 0)
        {
            sideBar.SetActive(false);
        }
        else
        {
            sideBar.SetActive(true);
        }
        // RequireReceiver logs an error if no component on this object or its parents has an
        // OnChangePageAtGarage method.
        SendMessageUpwards("OnChangePageAtGarage", nowTag, SendMessageOptions.RequireReceiver);
    }
    public void SetUnLock()
    {
        islock = false;
        nowTag = 0;
        for (int i = 0; i < tags.Length; i++)
        {
            if (i == nowTag)
            {
                tags[i].GetComponent<Image>().enabled = true;
                tags[i].rectTransform.SetParent(fPage);
                panels[i].SetActive(true);
            }
            else
            {
                tags[i].GetComponent<Image>().enabled = false;
                tags[i].rectTransform.SetParent(bPage);
                panels[i].SetActive(false);
            }
        }
        if (nowTag == 0)
        {
            sideBar.SetActive(false);
        }
        else
        {
            sideBar.SetActive(true);
        }
        SendMessageUpwards("OnChangePageAtGarage", nowTag, SendMessageOptions.RequireReceiver);
    }
    public void SetPage(int tag)
    {
        // While locked, nowTag stays unchanged and no message is sent.
        if (islock)
            return;
        // The tag is not range-checked: 5 with four tags hides every tag and panel but still shows
        // the sidebar.
        nowTag = tag;
        for (int i = 0; i < tags.Length; i++)
        {
            if (i == nowTag)
            {
                tags[i].GetComponent<Image>().enabled = true;
                tags[i].rectTransform.SetParent(fPage);
                panels[i].SetActive(true);
            }
            else
            {
                tags[i].GetComponent<Image>().enabled = false;
                tags[i].rectTransform.SetParent(bPage);
                panels[i].SetActive(false);
            }
        }
        if (nowTag == 0)
        {
            sideBar.SetActive(false);
        }
        else
        {
            sideBar.SetActive(true);
        }
        SendMessageUpwards("OnChangePageAtGarage", nowTag, SendMessageOptions.RequireReceiver);
    }
}
