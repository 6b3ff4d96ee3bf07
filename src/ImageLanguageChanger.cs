using UnityEngine;

/// <summary>
/// Holds an English and a Chinese sprite plus a native-size flag.
/// </summary>
public class ImageLanguageChanger: MonoBehaviour {
    public Sprite enSprite;
    public Sprite cnSprite;
    public bool SetNativeSize = true;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
