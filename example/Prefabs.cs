// The host's part: the prefabs the scripts load through Resources, built from the game's classes with the
// fields the inspector would set and placeholder art.
using UnityEngine;

public static class Prefabs
{
    /// <summary>The cars of the game data, each a prefab under Car/.</summary>
    public static readonly string[] Cars = { "car1", "car2", "car5" };

    public static void Register()
    {
        Engine.Prefab("Dialog", Dialog);
        Engine.Prefab("ExitGame", () =>
        {
            GameObject panel = Build.Node("ExitGame", null);
            panel.AddComponent<UnityEngine.UI.Image>();
            Build.Label(panel.transform, "Info", "EXIT GAME");
            // The open dialog is the one Main named ExitGame.
            Build.Button(panel.transform, "no", () => Object.Destroy(GameObject.Find("ExitGame")));
            Build.Button(panel.transform, "yes", Application.Quit);
            return panel;
        });
        foreach (string key in Cars)
        {
            Engine.Prefab("Car/" + key, () => Car(key));
        }
    }

    static GameObject Dialog()
    {
        GameObject root = Build.Node("Dialog", null);
        InfoWindowsCtrl dialog = root.AddComponent<InfoWindowsCtrl>();
        dialog.body = Build.Node("Body", root.transform).transform;
        dialog.info = Build.Label(dialog.body, "Info");
        dialog.ok = Build.Button(dialog.body, "ok", dialog.OnNo).gameObject;
        dialog.yes = Build.Button(dialog.body, "yes", dialog.OnYes).gameObject;
        dialog.no = Build.Button(dialog.body, "no", dialog.OnNo).gameObject;
        dialog.buytip = Build.Label(dialog.body, "BuyTip", "SHOP").gameObject;
        dialog.buytip.SetActive(false);
        return root;
    }

    /// <summary>
    /// A car: the body and its collider on layer CarCollider tagged CarBody, four wheels (front left,
    /// front right, rear left, rear right), the tilt pivots at the wheels' feet and the effects.
    /// </summary>
    static GameObject Car(string key)
    {
        GameObject root = Build.Obj(key, null, Vector3.zero);
        root.AddComponent<Rigidbody>().mass = 1000;
        VehicleController drive = root.AddComponent<VehicleController>();
        StuntCtrl stunts = root.AddComponent<StuntCtrl>();
        CarInput input = root.AddComponent<CarInput>();
        root.AddComponent<FlashEffect>();
        input.carName = key;
        input.bodyMaterial = new Material("Car/Body") { name = key + "Body" };
        input.wheelMaterial = new Material("Car/Wheel") { name = key + "Wheel" };
        Build.Obj("CENTER", root.transform, new Vector3(0, 0.6f, 0));
        GameObject body = Build.Obj("Body", root.transform, Vector3.zero);
        Build.Box(body, new Vector3(1.8f, 0.8f, 4), false, "CarCollider").center = new Vector3(0, 0.6f, 0);
        body.tag = "CarBody";
        body.AddComponent<MeshRenderer>().sharedMaterial = input.bodyMaterial;
        string[] wheels = { "WheelFL", "WheelFR", "WheelRL", "WheelRR" };
        Vector3[] at = { new Vector3(-0.9f, 0, 1.4f), new Vector3(0.9f, 0, 1.4f), new Vector3(-0.9f, 0, -1.4f), new Vector3(0.9f, 0, -1.4f) };
        for (int i = 0; i < wheels.Length; i++)
        {
            GameObject wheel = Build.Obj(wheels[i], root.transform, at[i]);
            // The wheels meet the road only through the drive's casts, as wheel colliders do: they send no collisions.
            SphereCollider c = wheel.AddComponent<SphereCollider>();
            c.radius = 0.4f;
            c.isTrigger = true;
            wheel.AddComponent<MeshRenderer>().sharedMaterial = input.wheelMaterial;
            drive.Wheels.Add(new VehicleController.Wheel { Collider = c, radius = 0.4f });
        }
        input.tiltL = Build.Obj("tiltL", root.transform, new Vector3(-0.9f, -0.4f, 0)).transform;
        input.tiltR = Build.Obj("tiltR", root.transform, new Vector3(0.9f, -0.4f, 0)).transform;
        Build.Particles(root.transform, "NosEffect");
        stunts.stuntOverEffect = Build.Particles(root.transform, "StuntOver");
        return root;
    }
}
