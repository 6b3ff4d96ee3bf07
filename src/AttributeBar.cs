/*
 * Animates a two-layer horizontal stat bar with DOTween. SetValue maps a value on a 0 to 100 scale
 * to a width of up to 139 and tweens both bars over 0.5 s with an exponential ease-out. In compare
 * mode, the second bar shows the gap between the current and the new value in an effect2 color.
 */
using UnityEngine;
using DG.Tweening;

public class AttributeBar : MonoBehaviour
{
	public RectTransform bar;
	public RectTransform bar2;
	public Gradient effect;
	public Gradient effect2;

	// Use this for initialization
	void Start ()
	{
	
	}

	/// <summary>
	/// The mode argument only chooses plain or compare display: any value other than 0 is replaced
	/// by 1 or 2 from the comparison. Width is value / 100 * 139, so 50 gives 69.5.
	/// </summary>
	public void SetValue (float value, float newvalue = 0, int mode=0)
	{
		if (mode == 0) {
				effect.vertex1 = new Color (0.03529412f, 0.3764706f, 0.91764706f);
			effect.vertex2 = new Color (0.07058824f, 0.84313726f, 0.9372549f);

						bar.DOSizeDelta (new Vector2 (value / 100 * 139, 13), 0.5f).SetEase (Ease.OutExpo);
			// Collapsing bar2 to zero width hides any gap left by an earlier compare call.
			bar2.DOSizeDelta (new Vector2 (0, 13), 0.5f).SetEase (Ease.OutExpo);



				} else {
						// Equal values fall through to mode 2.
						if (value < newvalue) {
								mode = 1;
						} else {
								mode = 2;
						}

						if (mode == 1) {
				effect.vertex1 = new Color (0.03529412f, 0.3764706f, 0.91764706f);
			effect.vertex2 = new Color (0.07058824f, 0.84313726f, 0.9372549f);
			effect2.vertex1 = new Color (0.20784314f, 1f, 0f, 1f);
				effect2.vertex2 = new Color (0.20784314f, 1f, 0f, 1f);
								// For a gain, the front bar stays at the current value and bar2
								// extends to the new one. For example, 50 to 80 gives widths 69.5
								// and 111.2, leaving a strip in effect2's color.
								bar.DOSizeDelta (new Vector2 (value / 100 * 139, 13), 0.5f).SetEase (Ease.OutExpo);
								bar2.DOSizeDelta (new Vector2 (newvalue / 100 * 139, 13), 0.5f).SetEase (Ease.OutExpo);
						}

						if (mode == 2) {
				effect.vertex1 = new Color (0.03529412f, 0.3764706f, 0.91764706f);
			effect.vertex2 = new Color (0.07058824f, 0.84313726f, 0.9372549f);
			effect2.vertex1 = new Color (0.91764706f, 0.03529412f, 0.03529412f);
				effect2.vertex2 = new Color (0.91764706f, 0.03529412f, 0.03529412f);
								// For a loss, the roles swap: the front bar shrinks to the new
								// value and bar2 keeps the old width, exposing the lost part.
								bar.DOSizeDelta (new Vector2 (newvalue / 100 * 139, 13), 0.5f).SetEase (Ease.OutExpo);
								bar2.DOSizeDelta (new Vector2 (value / 100 * 139, 13), 0.5f).SetEase (Ease.OutExpo);
						}
				}	


	}
}
