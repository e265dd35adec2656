/*
 * One-shot trigger: when a Player-tagged collider enters, it plays the assigned animation and
 * destroys itself so it cannot fire again.
 */
using JetBrains.Annotations;
using UnityEngine;

namespace Assets.Scripts.Behaviour
{
    public class ZeppelinTrigger : MonoBehaviour
    {
        public Animation Anim;

        [UsedImplicitly]
        private void OnTriggerEnter(Collider other)
        {
            if (!other.CompareTag("Player")) return;

            Anim.Play();
            Destroy(gameObject);
        }
    }
}
