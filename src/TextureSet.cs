using UnityEngine;

public class TextureSet : MonoBehaviour
{
		
		// Use this for initialization
		void Start ()
		{
				Debug.Log (GetComponent<RectTransform> ().anchoredPosition3D);
				Debug.Log (GetComponent<RectTransform> ().anchoredPosition);
				// Logs the current anchored position, then sets it to 10 on every axis.
				GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (10f, 10f, 10f);
		}

		// Update is called once per frame
		void Update ()
		{
		
		}
}
