using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Colours the vertices from vertex1 at the top to vertex2 at the bottom, linear in y. The
/// graphic's own alpha is kept.
/// </summary>
public class Gradient : BaseVertexEffect
{
    public Color vertex1 = Color.white;
    public Color vertex2 = Color.black;

    public override void ModifyVertices(List<UIVertex> verts)
    {
        if (!IsActive() || verts.Count == 0)
            return;

        float top = verts[0].position.y;
        float bottom = top;
        for (int i = 1; i < verts.Count; i++)
        {
            float y = verts[i].position.y;
            if (y > top) top = y;
            if (y < bottom) bottom = y;
        }
        float height = top - bottom;

        for (int i = 0; i < verts.Count; i++)
        {
            UIVertex v = verts[i];
            float k = height > 0 ? (top - v.position.y) / height : 0;
            Color32 c = Color.Lerp(vertex1, vertex2, k);
            c.a = (byte)(c.a * v.color.a / 255);
            v.color = c;
            verts[i] = v;
        }
    }
}
