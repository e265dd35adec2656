/*
 * A falling drop that places the single MarkTemplate object at the contact point as a child of
 * whatever it hits, then hides itself. Touching the player destroys it instead, and if nothing is
 * hit it hides after ten seconds.
 */
using System.Collections;
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;

namespace Assets.Scripts.Behaviour
{
    public class BalloonDrop : MonoBehaviour
    {
        public GameObject MarkTemplate;
        private Rigidbody _rigidbody;

        [UsedImplicitly]
        private void Start()
        {
            StartCoroutine(Remove());
            _rigidbody = GetComponent<Rigidbody>();
        }
        IEnumerator Remove()
        {
            yield return new WaitForSeconds(10);
            this.gameObject.SetActive(false);
            _rigidbody.isKinematic = false;
        }

        [UsedImplicitly]
        void OnCollisionEnter(Collision collision)
        {
            if (collision.gameObject.CompareTag("Player"))
            {
                Destroy(this.gameObject);
                return;
            }
            StopCoroutine(Remove());

            MarkTemplate.transform.position = collision.contacts[0].point;

            // Parenting happens first so the zeroed angles and the z of 0.1 below are in the hit
            // object's local space.
            MarkTemplate.transform.SetParent(collision.transform);
            MarkTemplate.transform.localEulerAngles = Vector3.zero;

            var newPos = MarkTemplate.transform.localPosition;
            newPos.z = 0.1f;

            MarkTemplate.transform.localPosition = newPos;
            MarkTemplate.SetActive(true);
            gameObject.SetActive(false);
            _rigidbody.isKinematic = false;
        }
    }
}
