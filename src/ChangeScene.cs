using UnityEngine;

/// <summary>
/// Goes to a scene after a delay in game time. A call while a change is under way is ignored.
/// </summary>
public class ChangeScene : MonoBehaviour
{
    static ChangeScene changing;

    string sceneName;

    public static void StartChange(string scene, float time)
    {
        if (changing != null)
        {
            return;
        }
        GameObject go = new GameObject("ChangeScene");
        DontDestroyOnLoad(go);
        changing = go.AddComponent<ChangeScene>();
        changing.sceneName = scene;
        changing.Invoke("Load", time);
    }

    void Load()
    {
        // The change is over before the new scene is built, so that scene may start another.
        changing = null;
        Destroy(gameObject);
        Application.LoadLevel(sceneName);
    }
}
