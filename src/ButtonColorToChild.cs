/*
 * A Button whose state changes recolor the materials of its child Renderers instead of a UI
 * graphic. Each transition rebuilds the renderer list and starts a coroutine that blends every
 * material toward the ColorBlock color for that state over fadeDuration.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class ButtonColorToChild : Button
{
	public List<Renderer> obUI;
	protected virtual IEnumerator TweenColorFromCurrent(Color ToColor,float duration)
	{
		float counter=0;
		while (counter <= duration)
		{
			// Lerps from the color already reached, using elapsed seconds as t, so colors converge
			// fast; a t above 1 is clamped.
			obUI.ForEach(x =>x.material.color=Color.Lerp(x.material.color,ToColor,counter));
			yield return null;
			counter += Time.deltaTime;
		}
		
		// Snaps every material to the exact target once the loop ends.
		obUI.ForEach(x =>x.material.color=ToColor);
	}

	protected override void DoStateTransition (SelectionState state, bool instant)
	{
		
		// Re-fetched on each transition, so children added later are included.
		obUI = GetComponentsInChildren<Renderer>().ToList<Renderer>();
		Debug.Log("inside state transition");
		if (state == SelectionState.Pressed)
		{
			StopAllCoroutines();
			StartCoroutine(TweenColorFromCurrent(colors.pressedColor,colors.fadeDuration));
			
			
		}
		
		if (state == SelectionState.Highlighted)
		{
			Debug.Log("state was highlight");
			
			StartCoroutine(TweenColorFromCurrent(colors.highlightedColor,colors.fadeDuration));
		}
		
		if (state == SelectionState.Normal)
		{
			Debug.Log("state was normal");
			StopAllCoroutines();
			StartCoroutine(TweenColorFromCurrent(colors.normalColor,colors.fadeDuration));
		}
	}
	
}
