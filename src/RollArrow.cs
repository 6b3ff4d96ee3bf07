using UnityEngine;

public class RollArrow : MonoBehaviour
{
    Vector2 uv = Vector2.zero;
    public float speed = 0.1f;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // At 0.1 a full scroll takes 10 s, then wraps to 0.
        uv.x += speed * Time.deltaTime;
        if (uv.x > 1)
        {
            uv.x = 0;
        }
        // Reading renderer.material gives this object its own material copy.
        renderer.material.SetTextureOffset("_MainTex", uv);
    }
}
