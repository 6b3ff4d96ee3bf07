// The host's part: the Demo scene, which holds the asset demos and debug scripts that belong to no game
// scene (played with --scene Demo, as the Unity editor plays the scene that is open), built from the
// game's classes with the fields the inspector would set.
using System.Collections.Generic;
using UnityEngine;

public static class Demo
{
    public static void Register()
    {
        Engine.Scene("Demo", DemoScene);
    }

    static void DemoScene()
    {
        // A tall area on the sphere's round: DemoTrigger logs the sphere coming in and going out.
        GameObject area = Build.Obj("Area", null, Vector3.zero);
        area.AddComponent<AreaTrigger>().coords = new List<Vector3> { new Vector3(8, 0, -2), new Vector3(12, 0, -2), new Vector3(12, 10, 2), new Vector3(8, 10, 2) };
        area.AddComponent<DemoTrigger>();
        GameObject sphere = Build.Obj("Sphere", null, new Vector3(0, 5, 10));
        sphere.AddComponent<SphereCollider>();
        sphere.AddComponent<Rigidbody>().isKinematic = true;
        sphere.AddComponent<SphereMover>();

        // Three road pieces placed apart, laid end to end as the level editor's road tool lays them: each
        // piece from the first on snaps its nearest one onto its end.
        RoadPointDate[] roads = { Road("Road1", new Vector3(0, 0, -40), 0), Road("Road2", new Vector3(20, 0, -37), 90), Road("Road3", new Vector3(-20, 0, -10), 0) };
        roads[0].isStart = true;
        RoadPointDate road = roads[0];
        for (int i = 1; i < roads.Length; i++)
        {
            road.GetNestRoad(roads);
            road.FixedRoad();
            road = road.target;
        }

        Basics basics = Build.Obj("Basics", null, Vector3.zero).AddComponent<Basics>();
        basics.cubeA = Cube("CubeA", new Vector3(-4, 0, 20));
        basics.cubeB = Cube("CubeB", new Vector3(4, 0, 20));
        Build.Obj("Sequences", null, Vector3.zero).AddComponent<Sequences>().target = Cube("CubeC", new Vector3(0, 0, 25));
        GameObject spinner = Build.Obj("Spinner", null, new Vector3(0, 2, 30));
        spinner.AddComponent<Rigidbody>().useGravity = false;
        spinner.AddComponent<TestRoata>();
        Build.Obj("CubemapGenerator", null, Vector3.zero).AddComponent<Cubemapper.CubemapGenerator>();
        GameObject camera = Build.Obj("OrthoCamera", null, Vector3.zero);
        camera.AddComponent<Camera>();
        camera.AddComponent<OrthoCameraSetter>();
        Build.Node("TextureSet", Build.Node("Canvas", null).transform).AddComponent<TextureSet>();
    }

    /// <summary>A road piece: its root and its two ends, 10 apart along its length (FixedRoad moves an end's parent).</summary>
    static RoadPointDate Road(string name, Vector3 at, float yaw)
    {
        GameObject root = Build.Obj(name, null, at);
        root.transform.rotation = Quaternion.Euler(0, yaw, 0);
        RoadPointDate road = root.AddComponent<RoadPointDate>();
        road.list = new[] { new RoadPoint { p0 = Build.Obj("p0", root.transform, new Vector3(0, 0, -5)).transform, p1 = Build.Obj("p1", root.transform, new Vector3(0, 0, 5)).transform } };
        return road;
    }

    static Transform Cube(string name, Vector3 at)
    {
        GameObject cube = Build.Obj(name, null, at);
        cube.AddComponent<MeshRenderer>();
        return cube.transform;
    }
}
