/*
 * Chooses lit or unlit rendering from the current quality level. At level 2 or higher it enables
 * the attached Light and gives every listed material lightingShader; otherwise it disables the
 * Light and switches the materials to unlitShader. SetLightingQuality runs at Start and again
 * whenever it is called after a quality change.
 */
using strange.extensions.mediation.impl;
using System.Collections.Generic;
using UnityEngine;

public class LightQualityController : EventView
{
    private Light sceneLight;

    public Shader lightingShader;

    public Shader unlitShader;

    public List<Material> materials;

    private const float intensity = 0.8f;

    #region Init

    protected override void Start()
    {
        SetLightingQuality();
    }

    public void SetLightingQuality()
    {
        // A Light must be on this GameObject; GetComponent returns null otherwise, and the next
        // line throws.
        sceneLight = GetComponent<Light>();

        sceneLight.enabled = false;

        sceneLight.intensity = intensity;

        if (QualitySettings.GetQualityLevel() >= 2)
        {
            sceneLight.enabled = true;

            foreach (var material in materials)
            {
                material.shader = lightingShader;
            }
        }
        else
        {
            sceneLight.enabled = false;

            foreach (var material in materials)
            {
                material.shader = unlitShader;
            }
        }
    }

    #endregion
}
