/*
 * Drives a speed-linked particle effect and a blur on four wheel materials. While a controller is
 * assigned, each frame's speed sets the alpha of the particles' start colour, and the particle
 * object is hidden whenever that alpha is zero. BlurryTires sets full blur, and repeated
 * NormalTires calls make it decay. Setting disableEffect stops the per-frame update until
 * EnableEffects clears it.
 */
using UnityEngine;
using EVP;

public class PostProcessEffects : MonoBehaviour
{

    public Material wheelMaterial1;
    public Material wheelMaterial2;
    public Material wheelMaterial3;
    public Material wheelMaterial4;

    public VehicleController controller;

    public float cameraVerticalTarget;
    
    public Camera mainCamera;
    public Assets.Scripts.Behaviour.VehicleCameraController cameraController;
    

    public ParticleSystem particles;

    public float speedTreshold = 0;
    public float speedDivisor = 0;
    float emissionRate = 0;

    float effectValue = 0;

    public bool disableEffect;

    public float skidEffect=0;

    public Color targetColor = new Color();

    private void Update()
    {
        if (controller!=null)
            ApplyEffects(controller.speed, controller.throttleInput,controller.skidProgress);
    }
    
    public void ApplyEffects(float speed, float throttleInput, bool skid)
    {
        if (disableEffect)
            return;
        if (speed < 0)
            speed = 0;
        // Speed maps linearly onto 0 to 1, reaching 1 at speed 8, and alpha is a twentieth of
        // that. So speed 4 gives 0.5 and alpha 0.025, and any speed of 8 or more gives 0.05. Red,
        // green and blue are copied unchanged from the current start colour.
        float temp = Mathf.Lerp(0 , 1, speed / 8);

        var main = particles.main;
        targetColor.r = main.startColor.color.r;
        targetColor.g = main.startColor.color.g;
        targetColor.b = main.startColor.color.b;
        targetColor.a = Mathf.Clamp(temp * .05f, 0, 1);

        main.startColor = targetColor;

        if(main.startColor.color.a <= 0)
        {
            particles.gameObject.SetActive(false);
        }
        else
        {
            particles.gameObject.SetActive(true);
        }
    }

    public void EnableEffects()
    {
        particles.gameObject.SetActive(true);
        disableEffect = false;
    }

    public void DisableEffects()
    {
        particles.gameObject.SetActive(false);
        disableEffect = true;
    }

    public void BlurryTires()
    {
        skidEffect = 1;
        
        // Only the first material is null-checked, so the other three must be assigned whenever
        // the first one is.
        if (wheelMaterial1 != null){
            wheelMaterial1.SetFloat("_BlurValue", 1);
            wheelMaterial2.SetFloat("_BlurValue", 1);
            wheelMaterial3.SetFloat("_BlurValue", 1);
            wheelMaterial4.SetFloat("_BlurValue", 1);
        }
    }

    public void NormalTires()
    {
        // Blur drops by 0.3 per second of frame time, so per-frame calls take about 3.3 s to bring
        // full blur down to 0.
        skidEffect -= Time.deltaTime * .3f;
        skidEffect = Mathf.Clamp(skidEffect, 0, 1);
        if (wheelMaterial1 != null)
        {
            wheelMaterial1.SetFloat("_BlurValue", skidEffect);
            wheelMaterial2.SetFloat("_BlurValue", skidEffect);
            wheelMaterial3.SetFloat("_BlurValue", skidEffect);
            wheelMaterial4.SetFloat("_BlurValue", skidEffect);
        }
    }

    public void RemoveEffects()
    {
        disableEffect = true;
        effectValue = 0;

        var main = particles.main;
        targetColor.r = main.startColor.color.r;
        targetColor.g = main.startColor.color.g;
        targetColor.b = main.startColor.color.b;
        targetColor.a = 0;
        main.startColor = targetColor;
        particles.Stop();
    }

    void OnDisable()
    {
        // Zero speed sets alpha to 0 and hides the particles on disable. If disableEffect is set,
        // ApplyEffects returns at once instead.
        ApplyEffects(0,0,false);
    }
}
