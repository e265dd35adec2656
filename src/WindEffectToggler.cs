/*
 * Fades a wind particle effect in with vehicle speed. Awake caches the particle system and
 * subscribes to scene loads, and each load of LevelScene starts polling for the vehicle behind the
 * parent's camera controller. Once that vehicle's controller is found, Update sets the particles'
 * start alpha from speed and stops or plays the system.
 */
using System.Collections;
using Assets.Scripts.Behaviour;
using Assets.Scripts.Config;
using UnityEngine;
using UnityEngine.SceneManagement;

public class WindEffectToggler : MonoBehaviour
{
    private ParticleSystem mParticleSystem;
    private EVP.VehicleController mVehicleController;
    private bool mIsVehicleFound;

    private Color targetColor = new Color();

    private void Awake()
    {
        if (mParticleSystem == null)
        {
            mParticleSystem = GetComponent<ParticleSystem>();
        }

        SceneManager.sceneLoaded += OnLoadCallback;
    }

    private void OnDestroy()
    {
        SceneManager.sceneLoaded -= OnLoadCallback;
    }

    void OnLoadCallback(Scene scene, LoadSceneMode loadSceneMode)
    {
        if (!scene.name.Equals("LevelScene"))
        {
            return;
        }
        mIsVehicleFound = false;
        StartCoroutine(WaitForVehicle());
    }


    private IEnumerator WaitForVehicle()
    {
        while (!mIsVehicleFound)
        {
            // The parent must carry a VehicleCameraController. Its target is checked every 0.1
            // seconds until it is set.
            var vehicle = transform.parent.GetComponent<VehicleCameraController>().target;

            if (vehicle != null)
            {
                mVehicleController = vehicle.GetComponent<EVP.VehicleController>();
                mIsVehicleFound = true;
                yield break;
            }
              yield return  new WaitForSeconds(0.1f);
        }
      
    }

    private void Update()
    {
        if (mVehicleController == null || mParticleSystem == null)
        {
            return;
        }

        // Lerp clamps its factor to 0..1, so alpha rises linearly up to speed 8 and stays at 0.045
        // above that. Speed 4 gives a factor of 0.5 and an alpha of 0.0225. Zero or negative speed
        // gives alpha 0, which stops the system.
        var speedFactor = Mathf.Lerp(0, 1, mVehicleController.speed / 8f);
        var main = mParticleSystem.main;

        targetColor.r = main.startColor.color.r;
        targetColor.g = main.startColor.color.g;
        targetColor.b = main.startColor.color.b;
        targetColor.a = Mathf.Clamp(speedFactor * 0.045f, 0, 1);

        main.startColor = targetColor;

        if (main.startColor.color.a <= 0)
        {
            mParticleSystem.Stop();
        }
        else
        {
            mParticleSystem.Play();
        }
    }
}
