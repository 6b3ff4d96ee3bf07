/*
 * Stacks StuntInfoBar messages. AddNewInfo pushes the existing bars 78 units down and adds a new
 * bar. If the newest bar is a live drift or balance bar, that bar stays put and the new one goes
 * one row below the top. ClearList runs first after 0.1 s and then every second, destroying bars
 * that have finished fading.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System.Linq;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

public class StuntInfoPanel : MonoBehaviour
{
    public GameObject textInfoCopy;

    public List<StuntInfoBar> barlist;

    private void Start()
    {
        InvokeRepeating("ClearList", 0.1f, 1f);
    }

    public void AddNewInfo(string info, bool isdrift = false, bool isbalance = false)
    {
        if (barlist.Count > 0)
        {
           

            // The live bar is kept last in the list and is not moved.
            if (barlist.Last().iskeep)
            {
                for (int i = 0; i < barlist.Count - 1; i++)
                {
                    // Completing the previous move by its id first makes moves add up. For
                    // example, two quick messages shift a bar 156 down.
                    DOTween.Complete(barlist[i].GetInstanceID().ToString());
                    barlist[i].transform.DOLocalMoveY(-78, 0.5f).SetRelative().SetId(barlist[i].GetInstanceID().ToString());


                }

                StuntInfoBar newInfo = (Instantiate(textInfoCopy) as GameObject).GetComponent<StuntInfoBar>();
                newInfo.transform.parent = transform;
                // y 169 is one 78-unit row below the top slot at 247.
                newInfo.transform.localPosition = new Vector3(800, 169, 0);
                newInfo.transform.localScale = Vector3.one;
                newInfo.transform.localEulerAngles = Vector3.zero;
                newInfo.Show(info, isdrift, isbalance);
                // Inserting before the last element keeps the live bar last, so Last() still finds
                // it on the next call.
                barlist.Insert(barlist.Count-1, newInfo);
                return;
            }
            else
            {
                for (int i = 0; i < barlist.Count; i++)
                {
                    DOTween.Complete(barlist[i].GetInstanceID().ToString());
                    barlist[i].transform.DOLocalMoveY(-78, 0.5f).SetRelative().SetId(barlist[i].GetInstanceID().ToString());


                }
            }
            
        }

        StuntInfoBar newInfo1 = (Instantiate(textInfoCopy) as GameObject).GetComponent<StuntInfoBar>();
        newInfo1.transform.SetParent(transform);
        newInfo1.transform.localPosition = new Vector3(800, 247, 0);
        newInfo1.transform.localScale = Vector3.one;
        newInfo1.Show(info, isdrift, isbalance);
        barlist.Add(newInfo1);

    }

    private void ClearList()
    {
        for (int i = 0; i < barlist.Count; i++)
        {
           
            if (barlist[i].isDispose)
            {
                Destroy(barlist[i].gameObject);
                barlist.RemoveAt(i);
            }

        }
    }
}
