/*
 * On player entry, removes the box collider so the coin cannot fire again. It then shrinks to zero
 * over 0.4 s while rising 2 units in 0.3 s, and destroys itself when the shrinking ends.
 */
using UnityEngine;
using DG.Tweening;
using Assets.Scripts.Model;
using JetBrains.Annotations;
using strange.extensions.mediation.impl;

public class CoinControllerView : EventView
{
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            Destroy(GetComponent<BoxCollider>());
            transform.DOScale(0, 0.4f).OnComplete(()=>{
                Destroy(this.gameObject);
            });
            transform.DOMoveY(transform.position.y + 2, 0.3f);                    
        }
    }
}
