/*
 * Turns a list of local-space points into a vertical prism trigger volume and sends enter, stay
 * and exit messages to its own GameObject, deciding exit by whether a collider's position is
 * inside the polygon, not by mesh overlap alone. OnEnable makes sure a MeshCollider, MeshFilter
 * and MeshRenderer exist and gives them a shared material and a mesh. UpdateArea rebuilds that
 * mesh as ear-clipped caps plus walls whenever points change. The physics trigger callbacks and
 * Update share insideObjects. UpdateArea, Reset and the point editors use the mesh field, which
 * OnEnable sets, so OnEnable must run first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshFilter))]
[ExecuteInEditMode]
[RequireComponent(typeof(MeshCollider))]
public class AreaTrigger : MonoBehaviour
{
    /// <summary>
    /// Corners in the object's local space; x and z form the outline, and the lowest and highest y
    /// set the bottom and top of the prism.
    /// </summary>
    [SerializeField]
    public List<Vector3> coords = new List<Vector3>();


    /// <summary>
    /// Created on the first enable and then shared by every AreaTrigger renderer.
    /// </summary>
    static Material areaMaterial = null;
    /// <summary>
    /// A transparent-queue pass with alpha blending, no depth write and no culling, so the volume
    /// can be seen from inside and outside.
    /// </summary>
    static string shaderText = "Shader \"Area Material\" { SubShader {    Tags { \"Queue\" = \"Transparent\" }    Pass { Blend SrcAlpha OneMinusSrcAlpha ZWrite Off Cull Off Lighting Off Color (0,0,1,0.2) }}}";
    public int NbCoords
    {
        get { return coords.Count; }
    }
    public bool showHandles = false;

    Mesh mesh;
    /// <summary>
    /// Colliders that left the mesh collider while their position was still inside the polygon;
    /// Update keeps sending stay for them until they leave it.
    /// </summary>
    List<Collider> insideObjects;

    public void OnEnable()
    {
        MeshCollider meshCollider = gameObject.GetComponent(typeof(MeshCollider)) as MeshCollider;
        if (meshCollider == null) meshCollider = gameObject.AddComponent(typeof(MeshCollider)) as MeshCollider;

        MeshFilter meshFilter = gameObject.GetComponent(typeof(MeshFilter)) as MeshFilter;
        if (meshFilter == null) meshFilter = gameObject.AddComponent(typeof(MeshFilter)) as MeshFilter;

        MeshRenderer meshRenderer = gameObject.GetComponent(typeof(MeshRenderer)) as MeshRenderer;
        if (meshRenderer == null) meshRenderer = gameObject.AddComponent(typeof(MeshRenderer)) as MeshRenderer;
        if (areaMaterial == null)
        {
            areaMaterial = new Material(shaderText);
        }
        meshRenderer.material = areaMaterial;
        meshCollider.isTrigger = true;


        // An existing shared mesh is reused as it is; only a missing one is created and built
        // here.
        mesh = meshFilter.sharedMesh;
        if (mesh == null)
        {
            mesh = new Mesh();
            mesh.name = AreaName;

            UpdateArea();

            meshCollider.sharedMesh = mesh;
            meshFilter.sharedMesh = mesh;
        }

        insideObjects = new List<Collider>();
    }


    public void OnTriggerEnter(Collider other)
    {
        // A listed collider never logically left, so when it touches the mesh again it is only
        // taken off the list and no second enter is sent.
        if (insideObjects.Contains(other) == false)
        {
            gameObject.SendMessage("OnAreaTriggerEnter", other, SendMessageOptions.DontRequireReceiver);
        }
        else
            insideObjects.Remove(other);
    }

    public void OnTriggerExit(Collider other)
    {
        // Exit is reported only once the position is outside the polygon. Otherwise Update keeps
        // sending stay for it until then.
        if (ContainsPoint(other.transform.position))
            insideObjects.Add(other);
        else
            gameObject.SendMessage("OnAreaTriggerExit", other, SendMessageOptions.DontRequireReceiver);
    }

    public void OnTriggerStay(Collider other)
    {
        // Sent each physics step while the collider overlaps the mesh; listed colliders get their
        // stay from Update instead.
        gameObject.SendMessage("OnAreaTriggerStay", other, SendMessageOptions.DontRequireReceiver);
    }

    public void Update()
    {
        // A listed collider gets its exit once its position leaves the polygon; a destroyed one is
        // dropped.
        for (int i = insideObjects.Count - 1; i >= 0; i--)
        {
            // Walking from the end lets RemoveAt drop entries without shifting the ones still to
            // be visited.
            Collider other = insideObjects[i];
            if (other == null)
                insideObjects.RemoveAt(i);
            else if (ContainsPoint(other.transform.position))
                gameObject.SendMessage("OnAreaTriggerStay", other, SendMessageOptions.DontRequireReceiver);
            else
            {
                insideObjects.RemoveAt(i);
                gameObject.SendMessage("OnAreaTriggerExit", other, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    public void UpdateHandles()
    {
    }


    float MaxY
    {
        get
        {
            float maxy = float.MinValue;
            for (int i = 0; i < coords.Count; ++i)
            {
                if (maxy < coords[i].y) maxy = coords[i].y;
            }
            float miny = MinY;
            // A flat outline gets a height of one: if every y is 0, MinY is 0 and MaxY becomes 1.
            if (Mathf.Abs(miny - maxy) < 0.01f) maxy = miny + 1f;
            return maxy;
        }

    }
    float MinY
    {
        get
        {
            // With no coords this stays float.MaxValue, so the height check in ContainsPoint
            // rejects every point.
            float miny = float.MaxValue;
            for (int i = 0; i < coords.Count; ++i)
            {
                if (miny > coords[i].y) miny = coords[i].y;
            }
            return miny;
        }
    }

    string AreaName
    {
        get
        {
            return transform.name + "Area";
        }
    }

    /// <summary>
    /// Editor callback; rebuilds the mesh from the current coords.
    /// </summary>
    public void Reset()
    {
        UpdateArea();
    }

    public bool ContainsPoint(Vector3 v)
    {
        // convert into local coordinates
        v = transform.InverseTransformPoint(v);

        // outside the height range
        if (v.y < MinY || v.y > MaxY) return false;

        if (NbCoords < 3) return false; //invalid polygon.

        // get three points and calulate the determinant of the triangle p0p1p2
        Vector3 p0 = coords[0];
        Vector3 p1 = coords[1];
        Vector3 p2 = coords[2];
        // Cross product of p0→p1 and p0→p2 in the xz plane; its sign gives the turn of the first
        // three corners.
        float determinant = (p1.x - p0.x) * (p2.z - p0.z) - (p2.x - p0.x) * (p1.z - p0.z);
        int lastReference = NbCoords;
        // A zero determinant (collinear corners) counts as counter-clockwise.
        PolygonOrientation or = determinant >= 0.0f ? PolygonOrientation.CounterClockWise : PolygonOrientation.ClockWise;
        bool inside = false;

        if (or == PolygonOrientation.CounterClockWise)
        {
            // Walks i downward with j one index higher, wrapping from n-1 to 0, so each edge is
            // tested once.
            for (int i = lastReference - 1, j = 0; i >= 0; i--)
            {
                // The half-open test counts a corner lying exactly at v.z for only one of its two
                // edges, and it skips horizontal edges, so the division below never divides by
                // zero.
                if (((coords[i].z < v.z) && (coords[j].z >= v.z)) ||
                    ((coords[j].z < v.z) && (coords[i].z >= v.z)))
                {
                    // x of the edge at height v.z; each crossing to the left of v toggles parity.
                    // For the square (0,0),(2,0),(2,2),(0,2) and v=(1,1), only the edge at x=0
                    // counts, so the point is inside.
                    if (coords[i].x + (v.z - coords[i].z) / (coords[j].z - coords[i].z) * (coords[j].x - coords[i].x) < v.x)
                    {
                        inside = !inside;
                    }
                }
                j = i;
            }
        }
        else
        {
            // Walks i upward with j one index lower, wrapping from 0 to n-1.
            for (int i = 0, j = lastReference - 1; i < lastReference; i++)
            {
                if (((coords[i].z < v.z) && (coords[j].z >= v.z)) ||
                    ((coords[j].z < v.z) && (coords[i].z >= v.z)))
                {
                    if (coords[i].x + (v.z - coords[i].z) / (coords[j].z - coords[i].z) * (coords[j].x - coords[i].x) < v.x)
                    {
                        inside = !inside;
                    }
                }
                j = i;
            }
        }

        return inside;
    }

    public void RemoveCoords(int number)
    {
        // At least two corners must remain: with 5 corners, 3 may be removed but 4 may not.
        if (number > NbCoords - 2)
            return;

        // Removes the most recent corners.
        coords.RemoveRange(NbCoords - number, number);
        UpdateArea();
    }

    public void AddNewCoords(int number)
    {
        Vector3 c = Vector3.zero;
        if (NbCoords > 0)
            c = coords[NbCoords - 1];

        for (int i = 0; i < number; ++i)
        {
            // While there are fewer than two corners, AddCoord is used; it expects world space,
            // hence TransformPoint. Later copies of the last corner are stored directly.
            if (NbCoords <= 1)
                AddCoord(transform.TransformPoint(c));
            else
                coords.Add(c);
        }

        // The mesh is rebuilt only once the outline has more than two corners.
        if (NbCoords > 2)
            UpdateArea();
    }

    public void AddCoord(Vector3 v)
    {
        // don't add points inside the Area
        if (ContainsPoint(v) == true)
            return;

        // Stored in local space so that the outline moves with the transform.
        v = transform.InverseTransformPoint(v);

        coords.Add(v);
        UpdateArea();
    }

    public void UpdateArea()
    {
        // Needs two corners at least; with exactly two, only the walls are built.
        if (NbCoords <= 1) return;

        mesh.Clear();

        int vertexCount = coords.Count;
        int vcx2 = vertexCount * 2;
        int side_vcx12 = (vertexCount - 2) * 2; // triangle count for the sides - used for CW/CCW as well.
        // For n=4: 8 vertices, 4 cap triangles (2 per cap) and 8 wall triangles, so 36 indices.
        int triCount = vertexCount * 2 + side_vcx12;
        int tcx3 = triCount * 3;

        Vector3[] vertices = new Vector3[vcx2];
        Vector2[] uv = new Vector2[vcx2];
        int[] tris = new int[tcx3];


        float maxy = MaxY;
        float miny = MinY;

        float invVCount = 1.0f / vertexCount;

        for (int i = 0; i < vertexCount; i++)
        {
            // top vertices
            vertices[i] = coords[i];
            // Indices 0..n-1 hold the top copy and n..2n-1 the bottom copy of each corner.
            vertices[i].y = maxy;
            // bottom vertices
            vertices[i + vertexCount] = coords[i];
            vertices[i + vertexCount].y = miny;

            // create planar uv
            uv[i] = new Vector2(i * invVCount, 0f);
            // u runs along the outline and v separates top from bottom.
            uv[i + vertexCount] = new Vector2(i * invVCount, 1f);
        }

        if (vertexCount > 2)
        {
            // The swap keeps x and z, so the orientation stays the same. Only the height held by
            // indices 0..n-1 changes, and with it which cap the triangulation and the walls'
            // windings refer to.
            if (Orientation(vertexCount, vertices) != PolygonOrientation.ClockWise)
            {
                // swap upper/bottom CCWs to upper/bottom CWs if needed
                for (int i = 0; i < vertexCount; i++)
                {
                    Vector3 v_tmp = vertices[i];
                    vertices[i] = vertices[i + vertexCount];
                    vertices[i + vertexCount] = v_tmp;
                }
            }

            // generate upper/bottom faces
            TriangulatePolygon(vertexCount, vertices, ref tris);

            // copy the upper polygon
            int idxtcount = side_vcx12 / 2 * 3;
            // The triangulated cap fills the first (n-2)*3 indices. This loop mirrors it onto the
            // other block by adding n mod 2n.
            for (int i = idxtcount; i < side_vcx12 * 3; i += 3)
            {
                tris[i] = (tris[i - idxtcount] + vertexCount) % vcx2;
                // The second and third indices are swapped, so the mirrored cap winds the other
                // way.
                tris[i + 1] = (tris[i + 2 - idxtcount] + vertexCount) % vcx2;
                tris[i + 2] = (tris[i + 1 - idxtcount] + vertexCount) % vcx2;
            }
        }

        // Walls follow both caps; with n=2 there are no caps, and i=1 repeats the quad of i=0 with
        // the opposite winding.
        int wall_offset = vertexCount > 2 ? side_vcx12 * 3 : 0;
        int wall_idx = wall_offset;

        // generate side faces
        for (int i = 0; i < vertexCount; i++)
        {
            // note: vertexCount is the offset of the bottom poly
            // left face
            tris[wall_idx++] = i;
            // Each side is a quad split in two: top i, bottom i, top i+1, then top i+1, bottom i,
            // bottom i+1.
            tris[wall_idx++] = i + vertexCount;
            tris[wall_idx++] = (i + 1) % vertexCount;

            // right face
            tris[wall_idx++] = (i + 1) % vertexCount;
            tris[wall_idx++] = i + vertexCount;
            tris[wall_idx++] = vertexCount + (i + 1) % vertexCount;
        }

        mesh.vertices = vertices;
        mesh.uv = uv;
        mesh.triangles = tris;

        mesh.RecalculateNormals();
        mesh.RecalculateBounds();

        // The collider takes the mesh again, so that it follows the new shape.
        MeshCollider meshCollider = GetComponent<MeshCollider>();
        meshCollider.sharedMesh = null;
        meshCollider.sharedMesh = mesh;

    }




    enum PolygonOrientation
    {
        CounterClockWise,
        ClockWise
    }


    static PolygonOrientation Orientation(int n, Vector3[] v)
    {
        // Shoelace sum in xz, including the closing edge. The square (0,0),(2,0),(2,2),(0,2) sums
        // to 8, so it is counter-clockwise.
        float convexity = (v[n - 1].x * v[0].z) - (v[0].x * v[n - 1].z);
        for (int i = 0; i < n - 1; ++i)
        {
            convexity += (v[i].x * v[i + 1].z) - (v[i + 1].x * v[i].z);
        }

        if (convexity >= 0.0f)
        {
            return PolygonOrientation.CounterClockWise;
        }
        else
        {
            return PolygonOrientation.ClockWise;
        }
    }


    /// <summary>
    /// Sign of the cross product of p1→p2 and p1→p3 in xz; zero counts as counter-clockwise.
    /// </summary>
    static PolygonOrientation Determinant(int p1, int p2, int p3, Vector3[] v)
    {
        float determinant = (v[p2].x - v[p1].x) * (v[p3].z - v[p1].z) -
          (v[p3].x - v[p1].x) * (v[p2].z - v[p1].z);
        if (determinant >= 0.0f)
        {
            return PolygonOrientation.CounterClockWise;
        }
        else
        {
            return PolygonOrientation.ClockWise;
        }
    }

    /// <summary>
    /// Squared distance in xz; only used for comparison, so no square root.
    /// </summary>
    static float SquaredDistance(float x1, float z1, float x2, float z2)
    {
        float dx = x1 - x2;
        float dy = z1 - z2;
        return ((dx * dx) + (dy * dy));
    }



    /// <summary>
    /// Checks the first n entries of vp. A point passes the triangle test when any reversed edge
    /// puts it on the polygon's side; one that fails all three lies inside, and this returns false.
    /// </summary>
    static bool NoInterior(int p1, int p2, int p3, Vector3[] v, int[] vp, int n, PolygonOrientation poly_or)
    {
        // Test each point against the triangle to see if any other point in the polygon
        // is within this triangle.
        for (int i = 0; i < n; ++i)
        {
            int k = vp[i];
            if (k == p1 || k == p2 || k == p3) continue;
            // The edges are taken in reverse order, so matching poly_or means k is on the outer
            // side of that edge.
            if (Determinant(p2, p1, k, v) == poly_or) continue;
            if (Determinant(p1, p3, k, v) == poly_or) continue;
            if (Determinant(p3, p2, k, v) == poly_or) continue;

            return false;
        }

        return true;
    }


    /// <summary>
    /// Ear clipping over the first n vertices. vPos holds the corners still in play, and each pass
    /// cuts one ear, so a full success writes n-2 triangles.
    /// </summary>
    static bool TriangulatePolygon(int n, Vector3[] v, ref int[] indices)
    {
        int[] vPos = new int[v.Length];
        int M, nextP, prevP;
        int itersPos;
        float min;
        for (int i = 0; i < n; ++i)
        {
            vPos[i] = i;
        }

        PolygonOrientation poly_or = Orientation(n, v);


        int no_vertex = 0;
        M = n;
        while (M > 3)
        {
            min = float.MaxValue;
            itersPos = 0;
            for (int i = 0; i < M; ++i)
            {
                prevP = i - 1;
                nextP = i + 1;
                if (i == 0)
                    prevP = M - 1;
                else if (i == M - 1)
                    nextP = 0;
                // Only corners that turn the same way as the whole polygon are convex and can be
                // ears.
                if ((Determinant(vPos[prevP], vPos[i], vPos[nextP], v)) == poly_or)
                {
                    if ((NoInterior(vPos[prevP], vPos[i], vPos[nextP], v, vPos, M, poly_or)) == true)
                    {
                        // Prefers the ear with the shortest closing diagonal; ties keep the first
                        // one found. For the square, corner 0 gives the triangle (3,0,1).
                        float value = SquaredDistance(v[vPos[prevP]].x, v[vPos[prevP]].z, v[vPos[nextP]].x, v[vPos[nextP]].z);
                        if (value < min)
                        {
                            min = value;
                            itersPos = i;
                        }
                    }
                }
            }


            // If no ear is found, it stops with false, and only the triangles found so far have
            // been written.
            if (min == float.MaxValue)
                return false;

            prevP = itersPos - 1; nextP = itersPos + 1;
            if (itersPos == 0)
                prevP = M - 1;
            else if (itersPos == M - 1)
                nextP = 0;
            indices[no_vertex++] = vPos[prevP];
            indices[no_vertex++] = vPos[itersPos];
            indices[no_vertex++] = vPos[nextP];

            M--;
            // Shifts the rest down to drop the clipped corner from vPos.
            for (int i = itersPos; i < M; ++i)
                vPos[i] = vPos[i + 1];
        }

        // The last three corners form the final triangle.
        indices[no_vertex++] = vPos[0]; indices[no_vertex++] = vPos[1]; indices[no_vertex++] = vPos[2];


        return true;
    }
}
