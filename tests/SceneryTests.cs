/*
 * Each test builds its objects inside Stage.Build and moves time only through Engine.Frame or
 * Engine.Run. It then reads transforms, renderer switches or material values back, mostly with
 * Stage.Near tolerances. Time.timeScale is process-wide, so the tween test sets it back to 1
 * before its last checks. Rig is used only by the follow test; it builds a SmoothFollow with three
 * named presets.
 */
using System.Collections.Generic;
using System.Linq;
using Cubemapper;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Moving scenery, camera presets, shake and fades, all on the loop with no level.
public class SceneryTests
{
    [Fact]
    public void FlashEffectBlinksFlashTimeTimesAndEndsVisible()
    {
        FlashEffect flash = null;
        Stage.Build(() =>
        {
            // flashTime of 3 is the number of falling edges each Hides(2) below expects after one
            // StartFlash.
            flash = Stage.Obj("Car").AddComponent<FlashEffect>();
            flash.flashTime = 3;
            // Two child renderers let every frame check that the whole car blinks together, not
            // part by part.
            Stage.Obj("Body", flash.transform).AddComponent<MeshRenderer>();
            Stage.Obj("Wheel", flash.transform).AddComponent<MeshRenderer>();
        });
        Engine.Frame();
        // Read after the first frame, so both renderers exist and start enabled.
        Renderer[] parts = flash.GetComponentsInChildren<Renderer>();

        // Counts falling edges, the frames where the first renderer goes from enabled to disabled,
        // over seconds / Engine.FrameTime frames. For example, with a 0.02 s frame, Hides(2) steps
        // 100 frames.
        int Hides(float seconds)
        {
            int hides = 0;
            bool shown = parts[0].enabled;
            for (int i = 0; i < seconds / Engine.FrameTime; i++)
            {
                Engine.Frame();
                // A frame where the two parts differ fails at once, even if the hide count would
                // still match.
                Assert.Equal(parts[0].enabled, parts[1].enabled);
                if (shown && !parts[0].enabled) hides++;
                shown = parts[0].enabled;
            }
            return hides;
        }

        flash.StartFlash();
        Assert.Equal(3, Hides(2));
        Assert.True(parts[0].enabled);

        // A restart while hidden shows at once and runs one chain of blinks, not two.
        flash.StartFlash();
        // 0.14 s into a fresh chain, the test expects the first blink to be in its hidden half.
        Engine.Run(0.14f);
        Assert.False(parts[0].enabled);
        flash.StartFlash();
        Assert.True(parts[0].enabled);
        Assert.Equal(3, Hides(2));

        flash.StartFlash();
        Engine.Run(0.14f);
        // Stopping mid-blink must show the parts at once, and Hides(1) then sees no further
        // blinks.
        flash.StopFlash();
        Assert.True(parts[1].enabled);
        Assert.Equal(0, Hides(1));
    }

    [Fact]
    public void UnscaledTweensKeepPlayingWhilePausedAndTheFireFlickersAfter()
    {
        Transform ad = null, fire = null, arrow = null;
        Image finger = null;
        Stage.Build(() =>
        {
            ad = Stage.Obj("HouseAd").AddComponent<HoouseAdAnim>().transform;
            fire = Stage.Obj("Fire").AddComponent<FireTween>().transform;
            Tip2Animate tip = Stage.Obj("Tip2", null, typeof(RectTransform)).AddComponent<Tip2Animate>();
            tip.finger = Stage.Obj("Finger", tip.transform, typeof(RectTransform)).AddComponent<Image>();
            tip.arrow = (RectTransform)Stage.Obj("Arrow", tip.transform, typeof(RectTransform)).transform;
            finger = tip.finger;
            arrow = tip.arrow;
        });
        // With scale 0, scaled time stands still, so only tweens on unscaled time may move; the
        // fire is expected to stay at exactly 1 until the scale returns.
        Time.timeScale = 0;
        float biggest = 0, fireLow = 1, fireHigh = 0;
        // These 75 frames are the 1.5 s the Tip2 checks below refer to; biggest keeps the ad's
        // peak x scale, expected 1.1.
        for (int i = 0; i < 75; i++)
        {
            Engine.Frame();
            biggest = Mathf.Max(biggest, ad.localScale.x);
        }
        Stage.Near(1.1f, biggest);
        Stage.Near(1f, fire.localScale.y, 0.0001f);
        // Tip2 at 1.5 s: the finger went up and back, the arrow turned a quarter, the finger swipes right.
        Assert.True(Quaternion.Angle(Quaternion.Euler(0, 0, -90), arrow.localRotation) < 0.5f);
        // x past 50 with y exactly 0 means the swipe moves on x alone; the up stroke has fully
        // returned.
        Assert.True(finger.rectTransform.anchoredPosition.x > 50 && finger.rectTransform.anchoredPosition.y == 0);
        Assert.True(finger.color.a > 0.5f);
        // At 4.5 s the loop has started again: the arrow is back after four quarters, the finger goes up.
        Engine.Run(3f);
        Assert.True(Quaternion.Angle(Quaternion.identity, arrow.localRotation) < 0.5f);
        // Here it is the other way round: y past 50 with x exactly 0.
        Assert.True(finger.rectTransform.anchoredPosition.y > 50 && finger.rectTransform.anchoredPosition.x == 0);

        Time.timeScale = 1;
        // Back at normal time, 100 frames must show the fire's y scale swing down to about 0.3 and
        // up to 1.
        for (int i = 0; i < 100; i++)
        {
            Engine.Frame();
            fireLow = Mathf.Min(fireLow, fire.localScale.y);
            fireHigh = Mathf.Max(fireHigh, fire.localScale.y);
        }
        Stage.Near(0.3f, fireLow, 0.02f);
        Stage.Near(1f, fireHigh, 0.02f);
    }

    [Fact]
    public void SequencesEndsWhereItBeganAndBasicsMovesBothCubesAlike()
    {
        Transform cube = null, cubeA = null, cubeB = null;
        Stage.Build(() =>
        {
            Sequences sequences = Stage.Obj("Sequences").AddComponent<Sequences>();
            sequences.target = cube = Stage.Obj("Cube").transform;
            Basics basics = Stage.Obj("Basics").AddComponent<Basics>();
            basics.cubeA = cubeA = Stage.Obj("CubeA").transform;
            basics.cubeB = cubeB = Stage.Obj("CubeB").transform;
            // Cube B starts 5 to the right of cube A, so a gap of exactly (5,0,0) in every frame
            // shows both cubes moved by the same amounts.
            cubeB.position = new Vector3(5, 0, 0);
        });
        Vector3 far = Vector3.zero;
        float flattest = 1, lowestA = 0;
        // 8.5 s of frames, long enough for the four yoyo loops checked at the end.
        for (int i = 0; i < 8.5f / Engine.FrameTime; i++)
        {
            Engine.Frame();
            // Vector3.Max works per component, so far holds the largest x, y and z seen
            // separately; the expected peak is (4,2,0).
            far = Vector3.Max(far, cube.position);
            flattest = Mathf.Min(flattest, cube.localScale.y);
            // lowestA starts at 0, so only a swing to negative x registers; it is expected to
            // reach -2.
            lowestA = Mathf.Min(lowestA, cubeA.position.x);
            // The generic getter and setter move cube B as the shortcut moves cube A.
            Stage.Near(new Vector3(5, 0, 0), cubeB.position - cubeA.position, 0.001f);
        }
        Stage.Near(new Vector3(4, 2, 0), far, 0.05f);
        Stage.Near(0.2f, flattest, 0.05f);
        Stage.Near(-2f, lowestA, 0.05f);
        // Four yoyo loops of the sequence end where it began.
        Stage.Near(Vector3.zero, cube.position, 0.001f);
        Stage.Near(Vector3.one, cube.localScale, 0.001f);
        Assert.True(Quaternion.Angle(Quaternion.identity, cube.rotation) < 0.1f);
    }

    [Fact]
    public void FollowersTrackTheirTargetsAndAnimatedMaterialsChange()
    {
        Transform car = null, shadow = null, look = null;
        Sun sun = null;
        Renderer arrow = null, people = null;
        // Two 1x1 textures stand for the two frames PeopleStage swaps on the material.
        Texture p0 = new Texture2D(1, 1), p1 = new Texture2D(1, 1);
        Stage.Build(() =>
        {
            car = Stage.Obj("Car").transform;
            car.position = new Vector3(3, 0, 4);
            car.rotation = Quaternion.Euler(0, 30, 0);
            sun = Stage.Obj("Sun").AddComponent<Sun>();
            sun.transform.position = new Vector3(0, 50, 0);
            sun.target = car;
            // Once the car moves to (10,3,0), the sun is expected at (11,50,2): x and z follow the
            // car plus this offset, while y stays at the sun's own 50.
            sun.position = new Vector3(1, 7, 2);
            Shadow s = Stage.Obj("Shadow").AddComponent<Shadow>();
            s.target = car;
            s.offset = new Vector3(0, 0.1f, 0);
            shadow = s.transform;
            LookTarget l = Stage.Obj("Look").AddComponent<LookTarget>();
            l.target = l.positionTarget = car;
            l.positionOffset = new Vector3(0, 2, -5);
            l.rotateOffeset = new Vector3(10, 0, 0);
            look = l.transform;
            arrow = Stage.Obj("Arrow", null, typeof(MeshRenderer)).GetComponent<Renderer>();
            arrow.gameObject.AddComponent<RollArrow>().speed = 0.6f;
            people = Stage.Obj("People", null, typeof(MeshRenderer)).GetComponent<Renderer>();
            PeopleStage stage = people.gameObject.AddComponent<PeopleStage>();
            stage.p0 = p0;
            stage.p1 = p1;
        });
        List<Texture> shown = new List<Texture>();
        for (int i = 0; i < 50; i++)
        {
            Engine.Frame();
            Texture now = people.material.GetTexture("_MainTex");
            // Only changes are recorded, so shown is the order of distinct textures; the first
            // five must alternate p0, p1.
            if (now != null && (shown.Count == 0 || shown[shown.Count - 1] != now)) shown.Add(now);
        }
        Assert.Equal(new[] { p0, p1, p0, p1, p0 }, shown.Take(5));
        // After 50 frames the offset is 0.6, matching speed 0.6.
        Stage.Near(0.6f, arrow.material.GetTextureOffset("_MainTex").x, 0.001f);

        car.position = new Vector3(10, 3, 0);
        Engine.Run(1f);
        Stage.Near(new Vector3(11, 50, 2), sun.transform.position);
        Stage.Near(new Vector3(10, 3.1f, 0), shadow.position);
        // The shadow lies flat, 90 about x, and takes the car's yaw of 30.
        Stage.Near(new Vector3(90, 30, 0), shadow.eulerAngles);
        Vector3 eye = car.TransformPoint(new Vector3(0, 2, -5));
        Stage.Near(eye, look.position);
        // The expected rotation looks from the eye point to the car, then tilts by the 10 degree
        // rotateOffeset about x.
        Assert.True(Quaternion.Angle(Quaternion.LookRotation(car.position - eye) * Quaternion.Euler(10, 0, 0), look.rotation) < 0.1f);
        // One more second would carry 0.6 to 1.2, which wraps to about 0.2.
        Assert.InRange(arrow.material.GetTextureOffset("_MainTex").x, 0f, 0.5f);   // passed 1 and wrapped
    }

    [Fact]
    public void OrthoCameraSetterCentresItsCameraAndTheCubemapGeneratorGoes()
    {
        Camera ortho = null;
        Stage.Build(() =>
        {
            ortho = Stage.Obj("Ortho").AddComponent<Camera>();
            OrthoCameraSetter setter = ortho.gameObject.AddComponent<OrthoCameraSetter>();
            setter.targetWidth = 800;
            setter.targetHeight = 600;
            Stage.Obj("Cubemap").AddComponent<CubemapGenerator>();
        });
        // The generator object exists right after the build and is gone after one frame.
        Assert.NotNull(GameObject.Find("Cubemap"));
        Engine.Frame();
        Assert.True(ortho.orthographic);
        // Half of targetHeight 600 gives size 300; the camera sits at (800/2, 600/2) = (400,300)
        // with z -1500.
        Assert.Equal(300f, ortho.orthographicSize);
        Assert.Equal(10000f, ortho.farClipPlane);
        Assert.Equal(new Vector3(400, 300, -1500), ortho.transform.position);
        Assert.Equal(new Vector2(800, 600), OrthoCameraSetter.screenSize);
        Assert.Null(GameObject.Find("Cubemap"));
    }

    /// <summary>
    /// Builds a car at (10,0,0) with yaw 90, so it faces +x, and a rig with the camera under a
    /// parent. The presets sit at indexes 0 Near, 1 Far and 2 Chase; only Far has a positionOffset,
    /// which the test reads back on the camera parent.
    /// </summary>
    static SmoothFollow Rig(out Transform car)
    {
        SmoothFollow follow = null;
        Transform target = null;
        Stage.Build(() =>
        {
            target = Stage.Obj("Car").transform;
            target.position = new Vector3(10, 0, 0);
            target.rotation = Quaternion.Euler(0, 90, 0);
            follow = Stage.Obj("CameraRig").AddComponent<SmoothFollow>();
            follow.target = target;
            follow.theCameraparent = Stage.Obj("CameraParent", follow.transform).transform;
            follow.theCamera = Stage.Obj("Camera", follow.theCameraparent).AddComponent<Camera>();
            CameraPositionDate Preset(string name, float distance, float height, bool fixedToTarget)
            {
                CameraPositionDate p = Stage.Obj(name).AddComponent<CameraPositionDate>();
                p.distance = distance;
                p.height = height;
                p.fixedToTarget = fixedToTarget;
                return p;
            }
            follow.pointList = new[] { Preset("Near", 5, 2, false), Preset("Far", 20, 8, false), Preset("Chase", 6, 3, true) };
            follow.pointList[1].positionOffset = new Vector3(0, 1, 0);
        });
        car = target;
        return follow;
    }

    [Fact]
    public void SmoothFollowBlendsToThePresetNamedAndShakesOnBoost()
    {
        SmoothFollow follow = Rig(out Transform car);
        Engine.Run(5);
        // Facing +x from x 10, 5 behind gives x 5, and 2 up gives y 2.
        Stage.Near(new Vector3(5, 2, 0), follow.transform.position, 0.05f);    // 5 behind the car, 2 up

        // The name is looked up in pointList; Far is index 1.
        follow.SetCameraIndex("Far", 5);
        Assert.Equal(1, follow.nowIndex);
        Engine.Run(5);
        // 20 behind the car at x 10 gives x -10, with height 8.
        Stage.Near(new Vector3(-10, 8, 0), follow.transform.position, 0.05f);
        Stage.Near(new Vector3(0, 1, 0), follow.theCameraparent.localPosition, 0.01f);

        follow.SetCameraIndex("Chase", 5);   // fixed to the car's own axes
        // The 20 degree roll about z tilts car.up, so the fixed Chase preset must follow the car's
        // own axes: 6 back along forward, 3 along up.
        car.rotation = Quaternion.Euler(0, 90, 20);
        Engine.Run(5);
        Stage.Near(car.position - car.forward * 6 + car.up * 3, follow.transform.position, 0.05f);

        // A name matching no preset falls back to index 0.
        follow.SetCameraIndex("NoSuchCamera", 5);
        Assert.Equal(0, follow.nowIndex);

        // The boost shake was made at Start and paused: the camera stays until ShakeCamera, then stops again.
        Transform cam = follow.theCamera.transform;
        Assert.Equal(Vector3.zero, cam.localPosition);
        follow.ShakeCamera();
        Engine.Run(0.5f);
        // While shaking, the camera's local offset must stay between 0.001 and 0.1.
        Assert.InRange(cam.localPosition.magnitude, 0.001f, 0.1f);
        follow.StopShakeCamera();
        Vector3 held = cam.localPosition;
        Engine.Run(0.5f);
        // After StopShakeCamera the offset must not move at all, compared exactly.
        Assert.Equal(held, cam.localPosition);
    }
}
