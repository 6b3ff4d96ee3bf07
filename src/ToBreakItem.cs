using UnityEngine;
using GameDataEditor;

/// <summary>
/// Base for breakable road props. Awake fills reward, speed change, label and mass from the
/// game-data record named itemName. Subclasses score themselves and slow the car through
/// ReduceCarSpeed or Break.
/// </summary>
public class ToBreakItem : MonoBehaviour
{
    public string itemName;
    public float nosValue=1;
    public int score = 10;
    public float disposeTime = 10;
    public float reduceSpeed = 10;
    public string breakInfo = string.Empty;
    public int point;
    public bool isHit = false;
    // Use this for initialization
    void Awake()
    {
        // An empty itemName keeps the inspector values.
        if (itemName == string.Empty)
        {
            return;
        }
        GameDataEditor.GDERoadPropsData gdp;
        Main.Sington().GetGameDate().TryGetCustom(itemName,out gdp);
        if(gdp!=null)
        {
            nosValue = gdp.nosadd;
            score = gdp.score;
            point = gdp.point;
            reduceSpeed = gdp.speedChange;
            // The label language is fixed at Awake; switching language later does not update it.
            if(LanguageCtrl.nowLanguage == "Cn")
            {
                breakInfo = gdp.name;
            }
            else
            {
                breakInfo = gdp.EnglishName;
            }
            // Mass is copied only when the object has a Rigidbody.
            if(rigidbody)
            {
                rigidbody.mass = gdp.mass;
            }
        }
    }
    void Start()
    {

    }

    /// <summary>
    /// Does nothing by default; ItemGroups overrides it to score the group once.
    /// </summary>
    public virtual void Break()
    {

    }
    public void ReduceCarSpeed()
    {
        InGame.single.ReduceCarSpeed(reduceSpeed);
    }
    void Dispose()
    {
        Destroy(gameObject);
    }
}
