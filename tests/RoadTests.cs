using UnityEngine;
using Xunit;

// A road piece finds its nearest neighbour and snaps it end to end.
public class RoadTests
{
    /// <summary>A road piece as a scene holds it: a root with the RoadPointDate, a child holding its two ends.</summary>
    static RoadPointDate Piece(string name, Vector3 at, float yaw)
    {
        GameObject root = Stage.Obj(name);
        root.transform.position = at;
        root.transform.rotation = Quaternion.Euler(0, yaw, 0);
        RoadPointDate road = root.AddComponent<RoadPointDate>();
        Transform ends = Stage.Obj("Points", root.transform).transform;
        Transform p0 = Stage.Obj("p0", ends).transform, p1 = Stage.Obj("p1", ends).transform;
        p0.localPosition = new Vector3(0, 0, -5);
        p1.localPosition = new Vector3(0, 0, 5);
        road.list = new[] { new RoadPoint { p0 = p0, p1 = p1 } };
        return road;
    }

    [Fact]
    public void GetNestRoadTakesTheNearestPieceAndFixedRoadSnapsItsEndOnOurs()
    {
        RoadPointDate a = null, b = null, far = null, back = null;
        Stage.Build(() =>
        {
            a = Piece("A", Vector3.zero, 0);
            far = Piece("Far", new Vector3(0, 0, 40), 0);          // first in the list, 30 from A
            b = Piece("B", new Vector3(20, 0, 3), 90);              // ends at (15,0,3) and (25,0,3): 15.1 from A
            back = Piece("Back", new Vector3(0, 0, 12), 0);         // nearest, but it targets A
            back.target = a;
        });
        Engine.Frame();

        a.GetNestRoad(new[] { far, a, back, b });
        Assert.Same(b, a.target);
        Assert.Same(a.list[0].p1, a.self);
        Assert.Same(b.list[0].p0, a.other);

        int objects = System.Linq.Enumerable.Count(Engine.LiveObjects());
        a.FixedRoad();
        Stage.Near(a.list[0].p1.position, b.list[0].p0.position);
        Assert.True(Quaternion.Angle(a.list[0].p1.rotation, b.list[0].p0.rotation) < 0.01f);
        Stage.Near(new Vector3(0, 0, 15), b.list[0].p1.position);   // B carries on past A's end
        Assert.Null(b.transform.parent);
        Assert.Equal(objects, System.Linq.Enumerable.Count(Engine.LiveObjects()));
        Stage.Near(new Vector3(0, 0, 5), a.list[0].p1.position);
    }
}
