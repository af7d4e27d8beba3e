using UnityEngine;

/// <summary>
/// The game's start: it loads the configuration once, before the first scene's objects start, makes
/// the object that receives the billing plug-in's messages, and loads the scenes.
/// </summary>
public class SceneManager : SingletonMono<SceneManager>
{
    void Awake()
    {
        Singleton<ConfigManager>.instance.Init();
        InAppBillingBinding.CreateObject();
    }

    public void LoadSceneWithLoading(string sceneName)
    {
        Debug.Log("Load scene " + sceneName);
        Application.LoadLevel(sceneName);
    }
}
