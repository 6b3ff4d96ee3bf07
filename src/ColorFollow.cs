using UnityEngine;
using UnityEngine.UI;

public class ColorFollow : MonoBehaviour
{
	public Button target;
	Image self;

		// Use this for initialization
		void Start ()
		{
		self=GetComponent<Image>();

		}

		// Update is called once per frame
		void Update ()
		{
		// Copies the button graphic's current tint every frame, so this image follows the button's
		// transitions.
		self.color=target.targetGraphic.color;
		}
}
