using UnityEngine;
using UnityEngine.UI;

public class CoinBar : MonoBehaviour
{
		public Text cointext;

		// Use this for initialization
		void Start ()
		{
	
		}

		// Update is called once per frame
		void Update ()
		{
				// Rewritten every frame, so it follows coin changes made anywhere.
				cointext.text = "" + Main.Sington ().coins;
		}
}
