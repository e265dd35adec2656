/*
 * Holds the coin and fix-item particle systems; a fix-item pickup plays its effect, while a coin
 * pickup does nothing.
 */
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using strange.extensions.mediation.impl;
using UnityEngine;

public class CollectibleVfxView : EventView
{
    public ParticleSystem CoinVfx;
    public ParticleSystem FixItemVfx;

    public void OnCoinCollected()
    {
    }

    public void OnFixItemCollected()
    {
        FixItemVfx.Play();
    }
}
