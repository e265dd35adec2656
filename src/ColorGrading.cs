/*
 * Full-screen colour grading: on start it builds a material from a named shader with fixed
 * saturation, brightness, contrast and channel weights, then blits every rendered frame through
 * it.
 */
using UnityEngine;

public class ColorGrading : MonoBehaviour
{
    public Material postProcessMaterial;
    void Start()
    {
        // Replaces any material set in the inspector; the shader must be included in the build for
        // the lookup to succeed.
        postProcessMaterial = new Material(Shader.Find("Dalvenia/ColorGrade"));

        postProcessMaterial.SetFloat("_Saturation", 0.55f);
        postProcessMaterial.SetFloat("_Brightness", 0.496f);
        postProcessMaterial.SetFloat("_Contrast", 0.52f);

        postProcessMaterial.SetFloat("_Reds", 1.1f);
        postProcessMaterial.SetFloat("_Greens", 0.988f);
        postProcessMaterial.SetFloat("_Blues", 0.899f);
    }

    void Update()
    {

    }

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        Graphics.Blit(source, destination, postProcessMaterial);
    }
}
