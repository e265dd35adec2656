/*
 * Spins a coin and reports its pickup. Each coin starts at a random yaw and rotates only while
 * visible. On the player's first entry it turns off its collider, dispatches Picked and then End
 * on its own dispatcher, and hides its parent.
 */
using System;
using Assets.Scripts.Config;
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using DG.Tweening;
using JetBrains.Annotations;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.Entity
{
    public class CoinView : EventView
    {
        bool picked = false;

        public Renderer coinRenderer;

        protected override void Start()
        {
            base.Start();
            // Integer Range gives 0 to 179 degrees, so neighbouring coins start out of phase.
            transform.Rotate(Vector3.up, UnityEngine.Random.Range(0, 180), Space.World);
        }

        void Update()
        {
            if (coinRenderer.isVisible)
            {
                // Turns at 350 degrees per second.
                transform.Rotate(Vector3.up, Time.deltaTime * 350, Space.World);
            }
        }

        void OnTriggerEnter(Collider other)
        {
            if (!other.CompareTag("Player")) return;
            // Later entries return here, so Picked is dispatched only once.
            if (picked) return;
            picked = true;

            GetComponent<BoxCollider>().enabled = false;

            dispatcher.Dispatch(CoinViewEvent.Picked);

            dispatcher.Dispatch(CoinViewEvent.End);

            // A parent transform is required; the whole parent is hidden, not just this object.
            transform.parent.gameObject.SetActive(false);
        }
    }
}
