using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Scene-less tests: an empty world on a PlayerPrefs file of its own with the log kept, and objects built
/// as a scene joins them (fields set before Awake, as the inspector sets them).
/// </summary>
static class Stage
{
    public static void Build(Action build)
    {
        Engine.Reset();
        Engine.PrefsPath = Play.NewPrefs();
        Play.Log.Clear();
        Engine.Log = Play.Log.Add;
        Engine.Scene("Stage", build);
        Engine.LoadScene("Stage");
    }

    public static GameObject Obj(string name, Transform parent = null, params Type[] components)
    {
        GameObject go = new GameObject(name, components);
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    public static void Near(Vector3 expected, Vector3 actual, float within = 0.01f)
    {
        Assert.True(Vector3.Distance(expected, actual) < within, "expected " + expected + " got " + actual);
    }

    public static void Near(float expected, float actual, float within = 0.01f)
    {
        Assert.True(Math.Abs(expected - actual) < within, "expected " + expected + " got " + actual);
    }
}

// The area trigger's prism, its point test, its coords and its messages.
public class AreaTriggerTests
{
    static AreaTrigger Area(Vector3 at, params Vector3[] coords)
    {
        AreaTrigger area = null;
        Stage.Build(() =>
        {
            GameObject go = Stage.Obj("Zone");
            go.transform.position = at;
            area = go.AddComponent<AreaTrigger>();
            area.coords = new List<Vector3>(coords);
            go.AddComponent<DemoTrigger>();
        });
        Engine.Frame();
        return area;
    }

    // Counter-clockwise in x/z, its first edge on x = 0 (the point test walks the edges from the last one).
    static readonly Vector3[] Square = { new Vector3(0, 2, 4), new Vector3(0, 0, 0), new Vector3(4, 0, 0), new Vector3(4, 2, 4) };

    static float Area2D(Vector3 a, Vector3 b, Vector3 c)
    {
        return Math.Abs((b.x - a.x) * (c.z - a.z) - (c.x - a.x) * (b.z - a.z)) / 2;
    }

    [Fact]
    public void BuildsItsPrismMeshFromTheCoords()
    {
        AreaTrigger area = Area(new Vector3(10, 0, 0), Square);
        Mesh mesh = area.GetComponent<MeshFilter>().sharedMesh;
        Assert.Same(mesh, area.GetComponent<MeshCollider>().sharedMesh);
        Assert.True(area.GetComponent<MeshCollider>().isTrigger);
        Assert.Equal(8, mesh.vertices.Length);
        Assert.Equal(36, mesh.triangles.Length);
        Assert.Equal(4, mesh.vertices.Count(v => v.y == 2));
        Assert.Equal(4, mesh.vertices.Count(v => v.y == 0));
        Stage.Near(new Vector3(2, 1, 2), mesh.bounds.center);
        Stage.Near(new Vector3(4, 2, 4), mesh.bounds.size);

        // A flat chevron gets one unit of height. Its cap covers it (area 4, not its hull's 8, though the
        // hull's ear has the nearest neighbours); the second cap is the first on the other ring.
        Vector3[] chevron = { new Vector3(0, 0, 0), new Vector3(4, 0, 2), new Vector3(0, 0, 4), new Vector3(2, 0, 2) };
        mesh = Area(Vector3.zero, chevron).GetComponent<MeshFilter>().sharedMesh;
        Stage.Near(1f, mesh.bounds.size.y);
        int[] tris = mesh.triangles;
        Stage.Near(4f, Area2D(mesh.vertices[tris[0]], mesh.vertices[tris[1]], mesh.vertices[tris[2]])
            + Area2D(mesh.vertices[tris[3]], mesh.vertices[tris[4]], mesh.vertices[tris[5]]));
        Assert.Equal(tris.Take(6).Select(i => (i + 4) % 8).OrderBy(i => i), tris.Skip(6).Take(6).OrderBy(i => i));
        Assert.All(tris.Skip(12), i => Assert.InRange(i, 0, 7));

        // Two coords: walls only.
        mesh = Area(Vector3.zero, Square.Take(2).ToArray()).GetComponent<MeshFilter>().sharedMesh;
        Assert.Equal(4, mesh.vertices.Length);
        Assert.Equal(12, mesh.triangles.Length);
    }

    [Fact]
    public void ContainsPointTakesWorldPointsWithinThePolygonAndItsHeights()
    {
        foreach (Vector3[] coords in new[] { Square, Square.Reverse().ToArray() })   // both windings
        {
            AreaTrigger area = Area(new Vector3(10, 0, 0), coords);
            Assert.True(area.ContainsPoint(new Vector3(12, 1, 2)));
            Assert.False(area.ContainsPoint(new Vector3(2, 1, 2)));      // the local point, elsewhere in the world
            Assert.False(area.ContainsPoint(new Vector3(15, 1, 2)));
            Assert.False(area.ContainsPoint(new Vector3(12, 2.5f, 2)));  // above
            Assert.False(area.ContainsPoint(new Vector3(12, -0.5f, 2))); // below
        }
        Vector3[] ell = { new Vector3(0, 0, 0), new Vector3(4, 0, 0), new Vector3(4, 0, 1), new Vector3(1, 0, 1), new Vector3(1, 0, 4), new Vector3(0, 0, 4) };
        AreaTrigger concave = Area(Vector3.zero, ell);
        Assert.True(concave.ContainsPoint(new Vector3(0.5f, 0, 3)));
        Assert.False(concave.ContainsPoint(new Vector3(2.5f, 0, 2.5f)));  // in the notch

        AreaTrigger line = Area(Vector3.zero, new Vector3(0, 0, 0), new Vector3(4, 2, 4));
        Assert.False(line.ContainsPoint(new Vector3(2, 1, 2)));
    }

    [Fact]
    public void AddNewCoordsCopiesTheLastPointAndRemoveCoordsKeepsTwo()
    {
        AreaTrigger area = Area(Vector3.zero);
        area.AddNewCoords(3);
        Assert.Equal(new[] { Vector3.zero, Vector3.zero, Vector3.zero }, area.coords);
        Assert.Equal(6, area.GetComponent<MeshFilter>().sharedMesh.vertices.Length);

        area = Area(Vector3.zero, Square);
        area.AddNewCoords(2);
        Assert.Equal(Square.Concat(new[] { Square[3], Square[3] }), area.coords);
        Mesh mesh = area.GetComponent<MeshFilter>().sharedMesh;
        Assert.Equal(12, mesh.vertices.Length);

        area.RemoveCoords(5);   // would leave one
        Assert.Equal(6, area.NbCoords);
        area.RemoveCoords(4);
        Assert.Equal(Square.Take(2), area.coords);
        Assert.Equal(4, mesh.vertices.Length);
        Assert.Equal(12, mesh.triangles.Length);
        area.RemoveCoords(1);
        Assert.Equal(2, area.NbCoords);

        // On a moved area a new point still copies the last one, and a world point inside is not added.
        area = Area(new Vector3(10, 0, 0), new Vector3(1, 0, 1));
        area.AddNewCoords(1);
        Assert.Equal(new Vector3(1, 0, 1), area.coords[1]);
        area = Area(new Vector3(10, 0, 0), Square);
        area.AddCoord(new Vector3(12, 1, 2));
        Assert.Equal(4, area.NbCoords);
    }

    [Fact]
    public void BodiesEnteringAndLeavingTheAreaReachDemoTrigger()
    {
        Vector3[] tall = { new Vector3(0, 0, 0), new Vector3(4, 0, 0), new Vector3(4, 10, 4), new Vector3(0, 10, 4) };
        Area(new Vector3(10, 0, 0), tall);
        GameObject a = Stage.Obj("A", null, typeof(Rigidbody));
        a.transform.position = new Vector3(5, 5, 2);
        a.AddComponent<BoxCollider>().size = Vector3.one * 0.5f;
        Rigidbody across = a.GetComponent<Rigidbody>();
        across.useGravity = false;
        // B's box hangs 5 below its position, so the box leaves the mesh while its position is still inside.
        GameObject b = Stage.Obj("B", null, typeof(Rigidbody));
        b.transform.position = new Vector3(12, 20, 2);
        b.AddComponent<BoxCollider>().center = new Vector3(0, -5, 0);
        Rigidbody dip = b.GetComponent<Rigidbody>();
        dip.useGravity = false;

        across.velocity = new Vector3(5, 0, 0);
        Engine.Run(2.5f);
        dip.velocity = new Vector3(0, -10, 0);
        Engine.Run(1.7f);   // down to y 3: the box is below the mesh, the position inside the area
        dip.velocity = new Vector3(0, 10, 0);
        Engine.Run(2f);     // back up through the mesh and out at the top
        dip.velocity = new Vector3(0, -10, 0);
        Engine.Run(2f);     // down to y 3 again
        dip.velocity = new Vector3(10, 0, 0);
        Engine.Run(0.5f);   // out sideways below the mesh: the position leaves the area

        string[] said = Play.Log.Where(l => l.Contains(" Area ")).Select(l => l.Substring(0, l.IndexOf(" ("))).ToArray();
        Assert.Equal(new[] { "0 Area Enter: A", "1 Area Exit: A", "2 Area Enter: B", "3 Area Exit: B", "4 Area Enter: B", "5 Area Exit: B" }, said);
    }
}
