/*
 * Activates the listed fog objects when a scene named LevelScene loads and deactivates them when
 * it unloads. Other scenes are ignored.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ParticleFogToggler : MonoBehaviour
{
    public GameObject[] FogParticleSystems;

    public ParticleFogToggler()
    {
    }

    private void Start()
    {
        // The handlers are subscribed in Start, so a scene load that completes before Start runs
        // is not seen here.
        SceneManager.sceneLoaded += SceneManager_sceneLoaded;
        SceneManager.sceneUnloaded += SceneManager_sceneUnloaded;
        
    }

    private void SceneManager_sceneLoaded(Scene LoadedScene, LoadSceneMode LoadingMode)
    {
        ToggleParticleSystem(LoadedScene, true);
    }

    private void SceneManager_sceneUnloaded(Scene UnloadedScene)
    {
        ToggleParticleSystem(UnloadedScene, false);
    }

    private void ToggleParticleSystem(Scene SceneArg,bool IsActive)
    {
        if(SceneArg.name.Equals("LevelScene"))
        {
            foreach (GameObject particleSystem in FogParticleSystems)
            {
                // Empty or destroyed entries are skipped, so one missing object does not stop the
                // rest from being toggled.
                if (particleSystem==null) {
                    continue;
                }
                particleSystem.SetActive(IsActive);
            }
        }
        
        
    }
}
