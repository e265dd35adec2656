/*
 * Full-screen photo effect that is started and ended by event. DoPhotoEffect builds a material
 * and, at the end of the frame, tweens its _Intensity from 0 to 1 over one second.
 * FinalizePhotEffect clears the material again.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class PhotoEffectView : strange.extensions.mediation.impl.EventView
{
    private Material material;

    public PhotoEffectView()
    {
    }

    public void DoPhotoEffect()
    {
        material = new Material(Shader.Find("PhotoShader"));
        material.SetFloat("_Intensity", 0);
        StartCoroutine(DoEffect());
    }
    IEnumerator DoEffect()
    {
        float intensity = 0;
        material.SetFloat("_Intensity", intensity);
        yield return new WaitForEndOfFrame();
        DOTween.To(() => intensity, x => intensity = x, 1, 1).onUpdate = () =>
         {
             // The null check is needed because FinalizePhotEffect can clear the material while
             // the tween is still running.
             material?.SetFloat("_Intensity", intensity);
         };
    }
    public void FinalizePhotEffect()
    {
        material = new Material(Shader.Find("PhotoShader"));
        material.SetFloat("_Intensity", 1);
        material = null;
    }

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        // With no material the frame is copied unchanged. This is the state before any request and
        // after finalizing.
        if (material == null)
        {
            Graphics.Blit(source, destination);
        }
        else
        {
            Graphics.Blit(source, destination, material);
        }
    }
}
