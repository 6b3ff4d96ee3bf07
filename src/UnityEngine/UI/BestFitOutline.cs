/*
 * Outline effect for UI Text that scales its offset to the font size Best Fit chose.
 * ModifyVertices runs four Shadow.ApplyShadow passes at the four diagonal combinations of
 * ±effectDistance.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	[AddComponentMenu("UI/Effects/BestFit Outline", 15)]
	public class BestFitOutline : Shadow
	{
		protected BestFitOutline()
		{}
		
		public override void ModifyVertices(List<UIVertex> verts)
		{
			if (!IsActive())
				return;
			
			var text = GetComponent<Text>();

			
			float _overrideBestFitScale =1;

			// With best fit on, scale is the size used divided by (max size - 1). For example,
			// size 20 with a max of 41 gives 0.5, halving the outline distance.
			if (text && text.resizeTextForBestFit)
				_overrideBestFitScale = ((float)text.cachedTextGenerator.fontSizeUsedForBestFit / (text.resizeTextMaxSize - 1));


			
			int start = 0;
			int end = verts.Count;
			ApplyShadow(verts, effectColor, start, verts.Count, effectDistance.x * _overrideBestFitScale, effectDistance.y * _overrideBestFitScale);
			
			// Each pass works on the range of vertices the previous pass appended.
			start = end;
			end = verts.Count;
			ApplyShadow(verts, effectColor, start, verts.Count, effectDistance.x * _overrideBestFitScale, -effectDistance.y * _overrideBestFitScale);
			
			start = end;
			end = verts.Count;
			ApplyShadow(verts, effectColor, start, verts.Count, -effectDistance.x * _overrideBestFitScale, effectDistance.y * _overrideBestFitScale);
			
			start = end;
			end = verts.Count;
			ApplyShadow(verts, effectColor, start, verts.Count, -effectDistance.x * _overrideBestFitScale, -effectDistance.y * _overrideBestFitScale);
		}
	}
}
