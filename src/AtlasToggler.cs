/*
 * Swaps the Atlas1 material's main texture around the "Route" scene: EskiYol when that scene
 * loads, TahtaYol when it unloads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AtlasToggler : MonoBehaviour
{
    public Material Atlas1;
    public Texture TahtaYol;
    public Texture EskiYol;

    // Use this for initialization
    void Start()
    {
        // The handlers see every later scene load and unload; loads that happened before Start are
        // missed.
        SceneManager.sceneLoaded += SceneManager_sceneLoaded;
        SceneManager.sceneUnloaded += SceneManager_sceneUnloaded;
    }

    void OnDestroy()
    {
        SceneManager.sceneLoaded -= SceneManager_sceneLoaded;
        SceneManager.sceneUnloaded -= SceneManager_sceneUnloaded;
    }

    void SceneManager_sceneLoaded(Scene LoadedScene, LoadSceneMode LoadingMode) {
        if (LoadedScene.name.Equals("Route"))
            Atlas1.mainTexture = EskiYol;
    }

    void SceneManager_sceneUnloaded(Scene UnloadedScene) {
        if (UnloadedScene.name.Equals("Route"))
            Atlas1.mainTexture = TahtaYol;
    }
}
