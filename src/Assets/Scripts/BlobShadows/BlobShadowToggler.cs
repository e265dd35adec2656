/*
 * Turns the projector blob shadow on at quality levels 0 and 1 and off at 2, reading the stored
 * setting on Awake and then following updates passed in by its mediator.
 */
using Assets.Scripts.Model;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.BlobShadows
{
    public class BlobShadowToggler : EventView
    {
        [Inject]
        public IPlayerModel playerModel { get; set; }

        public Projector BlobShadow;

        void Awake()
        {
            // Without an injected player model the shadow starts off until a quality update
            // arrives.
            if (playerModel != null)
            {
                OnQualityChanged(playerModel.Settings.Quality);
            }
            else
            {
                BlobShadow.enabled = false;
            }
        }

        internal void OnQualityChanged(short data)
        {
            // Values other than 0, 1 or 2 leave the projector as it was.
            switch (data)
            {
                case 0:
                case 1:
                    BlobShadow.enabled = true;
                    break;
                case 2:
                    BlobShadow.enabled = false;
                    break;
            }
        }
    }
}
