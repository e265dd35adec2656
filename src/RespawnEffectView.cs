/*
 * Plays a respawn animation only when the game model reports a used checkpoint. After three
 * seconds it stops the animation and reactivates MeshRoot.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Model;
using strange.extensions.mediation.impl;
using UnityEngine;

public class RespawnEffectView : EventView
{
    public GameObject MeshRoot;
    public Animation RespawnAnimation;

    [Inject]public IGameModel gameModel { get; set; }
    
    internal void PlayRespawnAnimation()
    {
        if(!gameModel.CheckPointUsed) return;
        
        RespawnAnimation.Play();
        StartCoroutine(StopRespawnAnimation());
    }

    private IEnumerator StopRespawnAnimation()
    {
        yield return new WaitForSeconds(3);
        RespawnAnimation.Stop();
        // MeshRoot is reactivated only after the animation has been stopped.
        MeshRoot.SetActive(true);
    }
}
