/*
 * Fades in a full-screen image effect each time the component is enabled. A new material built
 * from the shader named PhotoShader has its _Intensity tweened from 0 to 1 over one second. Every
 * rendered frame is blitted through that material.
 */
using DG.Tweening;
using UnityEngine;

public class PhotoEffect : MonoBehaviour
{
    private Material material;

    public PhotoEffect()
    {
    }

    void OnEnable()
    {
        DoPhotoEffect();
    }

    public void DoPhotoEffect()
    {
        float intensity = 0;
        material = new Material(Shader.Find("PhotoShader"));
        material.SetFloat("_Intensity", 0);
        DOTween.To(() => intensity, x => intensity = x, 1, 1).onUpdate = () =>
        {
            material.SetFloat("_Intensity", intensity);
           
            
        };
    }

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        Graphics.Blit(source, destination, material);
    }

}
