/*
 * Shows tutorial tip index the first time a car part enters the trigger; isUse stops any repeat.
 */
using UnityEngine;

public class TutorialCube : MonoBehaviour
{
   

    //当前教程编号  
    public int index;

    public bool isUse;

    void Start()
    {
        
    }



    void OnTriggerEnter(Collider other)
    {
        if (isUse)
            return;

        if (InGame.single.IsChildOfCar(other.transform))
        {
            isUse = true;

            InGame.single.ui.ShowTips(index);
        }
    }

    
}
