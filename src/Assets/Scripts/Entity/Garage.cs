/*
 * Holds the garage scene's car slot, reflection texture and car controller references. Clear
 * destroys every child under CarHolder, removing any car placed there earlier.
 */
using Assets.Scripts.Behaviour;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.Entity
{
    public class Garage : EventView
    {
        public Transform CarHolder;
        public Texture ReflectionMap;
        public GarageCarController CarController;

        public void Clear()
        {
            foreach (Transform car in CarHolder)
            {
                Destroy(car.gameObject);
            }
        }
    }
}
