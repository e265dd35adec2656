/*
 * A view that holds references to the first and last road piece objects.
 */
namespace Assets.Scripts.Entity
{
    using UnityEngine;
    using strange.extensions.mediation.impl;

    public class RoadContainer : EventView
    {
        public GameObject StartPiece;
        public GameObject EndPiece;
    }
}
