// Stand-in for iTween's camera fade (CameraFadeAdd/To/From): a plain stand-in that keeps a fade
// level (0 clear, 1 dark) moving to its target on the engine's loop; it draws nothing.
using UnityEngine;

public class iTween
{
    public const string CameraFadeName = "iTween Camera Fade";

    /// <summary>Makes the fade object once per scene and returns it.</summary>
    public static GameObject CameraFadeAdd()
    {
        return Fade().gameObject;
    }

    /// <summary>Moves the fade level from where it is to amount over time seconds.</summary>
    public static void CameraFadeTo(float amount, float time)
    {
        Fade().MoveTo(amount, time);
    }

    /// <summary>Sets the fade level to amount at once and moves it back to where it was.</summary>
    public static void CameraFadeFrom(float amount, float time)
    {
        iTweenCameraFade fade = Fade();
        float back = fade.level;
        fade.level = amount;
        fade.MoveTo(back, time);
    }

    static iTweenCameraFade Fade()
    {
        GameObject go = GameObject.Find(CameraFadeName);
        iTweenCameraFade fade = go != null ? go.GetComponent<iTweenCameraFade>() : null;
        if (fade == null)
        {
            fade = new GameObject(CameraFadeName).AddComponent<iTweenCameraFade>();
        }
        return fade;
    }
}

/// <summary>The fade level; Update moves it toward target in game time.</summary>
public class iTweenCameraFade : MonoBehaviour
{
    public float level;
    public float target;
    float speed;

    public void MoveTo(float amount, float time)
    {
        target = amount;
        if (time <= 0)
        {
            level = amount;
            speed = 0;
        }
        else
        {
            speed = Mathf.Abs(amount - level) / time;
        }
    }

    void Update()
    {
        if (level != target)
        {
            level = Mathf.MoveTowards(level, target, speed * Time.deltaTime);
        }
    }
}
