/*
 * Draws an outline behind UI text or graphics by copying each vertex eight times, shifted by
 * effectDistance toward the four diagonals and then the four sides, and tinted with effectColor.
 * The property setters mark the graphic's vertices dirty so ModifyVertices runs again with the new
 * values.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;


namespace UnityEngine.UI
{
	[AddComponentMenu("UI/Effects/NicerOutline", 15)]
	public class NicerOutline : BaseVertexEffect
	{
		[SerializeField]
		private Color m_EffectColor = new Color(0f, 0f, 0f, 0.5f);

		[SerializeField]
		private Vector2 m_EffectDistance = new Vector2(1f, -1f);

		[SerializeField]
		private bool m_UseGraphicAlpha = true;

		public Color effectColor
		{
			get
			{
				return this.m_EffectColor;
			}
			set
			{
				this.m_EffectColor = value;
				if (this.graphic != null)
				{
					this.graphic.SetVerticesDirty();
				}			
			}
		}

		public Vector2 effectDistance
		{
			get
			{
				return this.m_EffectDistance;
			}
			set {
				// Each axis is clamped to the range -600 to 600, so (700, -5) is stored as (600,
				// -5). Setting an unchanged value returns before the graphic is marked dirty.
				if (value.x > 600)
					value.x = 600;
				if (value.x < -600)
					value.x = -600;

				if (value.y > 600)
					value.y = 600;
				if (value.y < -600)
					value.y = -600;

				if (this.m_EffectDistance == value)
					return;
				this.m_EffectDistance = value;
				
				if (this.graphic != null)
					this.graphic.SetVerticesDirty();
			}
		}

		public bool useGraphicAlpha
		{
			get
			{
				return this.m_UseGraphicAlpha;
			}
			set
			{
				this.m_UseGraphicAlpha = value;
				if (this.graphic != null)
				{
					this.graphic.SetVerticesDirty();
				}			
			}
		}

		/// <summary>
		/// For each index in [start, end) an untouched copy is appended, and the slot itself is
		/// overwritten with the shifted, recoloured shadow. The shadow therefore takes the earlier
		/// slots and the original moves to the end of the list. Copies appended during the loop lie
		/// past end and are not visited.
		/// </summary>
		protected void ApplyShadow(List<UIVertex> verts, Color32 color, int start, int end, float x, float y)
		{
			// Shadows are being removed and re-added in multiple scripts, which can result in a very large buffer.
			// This results in meshes which can't be batched (limit: 64k vertices) and are expensively copied around.
			// This allocation avoids that, and results in a mesh similar to what we would have with one shadow.
			int neededCapacity = verts.Count * 2;
			if (verts.Capacity < neededCapacity)
				verts.Capacity = neededCapacity;
			
			for (int i = start; i < end; ++i)
			{
				UIVertex vt = verts[i];
				verts.Add(vt);

				Vector3 v = vt.position;
				v.x += x;
				v.y += y;
				vt.position = v;
				var newColor = color;
				if (m_UseGraphicAlpha)
				{
					// With graphic alpha on, the result is colour alpha times vertex alpha divided
					// by 255: 128 and 255 give 128, and a vertex alpha of 0 gives 0.
					newColor.a = (byte)((newColor.a * verts[i].color.a) / 255);
				}
				vt.color = newColor;
				verts[i] = vt;
			}
		}

		public override void ModifyVertices(List<UIVertex> verts)
		{
			if (!IsActive())
				return;

			Text text = GetComponent<Text>();

			float scaleFactor = 1f;
			if (text && text.resizeTextForBestFit)
			{
				// Shrinks the offset with best-fit text: a used size of 20 against a maximum of 41
				// gives 20/40, which is 0.5.
				scaleFactor = (float)text.cachedTextGenerator.fontSizeUsedForBestFit / (text.resizeTextMaxSize - 1) ;
			}

			//adjust  distance...
			float x = effectDistance.x* scaleFactor;
			float y = effectDistance.y* scaleFactor;

			// Each pass runs over the N original vertices added by the pass before, so the list
			// grows to 2N, 3N and so on up to 9N. One quad of 4 vertices ends up as 36: eight
			// shadow layers and then the original, which is drawn last.
			int start =0;
			int end = verts.Count;
			ApplyShadow(verts,effectColor, start, verts.Count, x, y);
			start = end;
			end = verts.Count;
			ApplyShadow(verts, effectColor, start,verts.Count, x, -y);
			start =end;
			end = verts.Count;
			ApplyShadow(verts, effectColor, start, verts.Count, -x, y);
			start =end;
			end = verts.Count;
			ApplyShadow(verts, effectColor, start, verts.Count, -x, -y);
			start =end;
			end = verts.Count;
			ApplyShadow(verts, effectColor, start, verts.Count, x,0);
			start =end;
			end = verts.Count;
			ApplyShadow(verts, effectColor, start, verts.Count, -x,0);
			start =end;
			end = verts.Count;
			ApplyShadow(verts, effectColor, start, verts.Count, 0,y);
			start =end;
			end = verts.Count;
			ApplyShadow(verts, effectColor, start, verts.Count, 0,-y);
		}
		
	}
}
