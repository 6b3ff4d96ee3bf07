/*
 * Makes the attached camera orthographic and frames a targetWidth by targetHeight area that starts
 * at the world origin, storing that size in a static property shared by all instances.
 */
using UnityEngine;



/// <summary>
/// camera initializer of the demo
/// </summary>
[ExecuteInEditMode]
public class OrthoCameraSetter : MonoBehaviour
{
    public int targetWidth = 1024;
    public int targetHeight = 768;

    // ********************************************************************

    static private Vector2 screenSize_;
    static public Vector2 screenSize { get { return screenSize_; } }

    // ********************************************************************

    private Camera camera;
    
    private Transform transform;

    // ********************************************************************

    void  Start ()
    {
        screenSize_ = new Vector2(targetWidth, targetHeight);

        // orthographic and far set
        camera = base.camera;
        camera.orthographic = true;
        camera.far = 10000.0f;

        // Half the height: 768 gives 384, so the view is 768 units tall.
        camera.orthographicSize = screenSize.y / 2;

        // position
        transform = base.transform;
        // For 1024x768 this gives (512, 384, -1500), which centres the view on that area.
        transform.position = new Vector3(screenSize.x / 2, screenSize.y / 2, -1500.0f);
    }

    // ********************************************************************
}
