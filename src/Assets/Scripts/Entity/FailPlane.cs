/*
 * Raises its local result event when an object tagged Player collides with it or enters it as a
 * trigger. Either kind of collider setup therefore reports a fall.
 */
using JetBrains.Annotations;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.Entity
{
    public class FailPlane : EventView
    {
        internal const string ResultEvent = "RESULT_EVENT";

        [UsedImplicitly]
        private void OnCollisionEnter(Collision collision)
        {
            if (collision.gameObject.CompareTag("Player"))
            {
                dispatcher.Dispatch(ResultEvent);
            }
        }

        [UsedImplicitly]
        private void OnTriggerEnter(Collider other)
        {
            if (other.CompareTag("Player"))
            {
                dispatcher.Dispatch(ResultEvent);
            }
        }
    }
}
