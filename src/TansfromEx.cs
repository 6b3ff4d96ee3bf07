using UnityEngine;

/// <summary>
/// Transform helpers, used both as static calls and as extensions. Angles and positions are in
/// world space.
/// </summary>
public static class TansfromEx
{
    public static void LerpPosition(this Transform t, Vector3 target, float k)
    {
        t.position = Vector3.Lerp(t.position, target, k);
    }

    public static Vector3 GetPositionByChangeY(this Transform t, float y)
    {
        Vector3 p = t.position;
        p.y = y;
        return p;
    }

    public static void SetRX(this Transform t, float x)
    {
        Vector3 e = t.eulerAngles;
        e.x = x;
        t.eulerAngles = e;
    }

    public static void SetRZ(this Transform t, float z)
    {
        Vector3 e = t.eulerAngles;
        e.z = z;
        t.eulerAngles = e;
    }

    public static void SetPY(this Transform t, float y)
    {
        Vector3 p = t.position;
        p.y = y;
        t.position = p;
    }
}
