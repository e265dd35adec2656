/*
 * Breaks a prop apart when the player hits it fast enough. A qualifying entry turns off the outer
 * colliders, makes the child bodies dynamic, swaps in the broken material, plays the particles,
 * hides the listed objects and asks for its ClipType sound. The next frame pushes the pieces
 * outward, and four seconds later the prop is deactivated. Meanwhile Update fades the children
 * through the _Alpha shader value and turns their colliders off partway through the fade.
 */
using System.Collections;
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using DG.Tweening;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.Entity
{
    public class FragileObject : EventView
    {
        [Header("Properties")]
        public BoxCollider Shell;
        /// <summary>
        /// The lowest speed of the car's Rigidbody that breaks the prop. A slower hit leaves the
        /// prop intact, and it can be hit again.
        /// </summary>
        public float Durability;

        [Header("AudioEffects")]
        public AudioClipType ClipType;

        [Header("Materials")]
        public Material DefaultMat;
        public Material BrokenMat;

        [Header("Vfx")]
        public ParticleSystem[] ParticleSystems;
        
        [Header("Hit Effects")]
        public float ExplosionForce = 20;
        public float ExplosionRadius = 10;

        [Header("Will Be Hidden")]
        public GameObject[] WillBeHiddenObjects;
        
        private BoxCollider mCollider;
        private Rigidbody[] mChildRigidBodies;
        private Collider[] mChildColliders;
        private MeshRenderer[] mChildRenderers;

        /// <summary>
        /// The fade value written to _Alpha; it drops by 0.4 per second once the prop is broken.
        /// </summary>
        private float mAlpha = 1f;
        private Vector3 mHitVelocity;
        /// <summary>
        /// Set before the coroutine starts, because the coroutine uses it for the explosion centre.
        /// </summary>
        private Collider mOtherObject; 
        private bool mIsBroken;

        private void Awake()
        {
            mCollider = GetComponent<BoxCollider>();
            // GetComponentsInChildren also returns components on this object itself.
            mChildRigidBodies = GetComponentsInChildren<Rigidbody>();
            mChildRenderers = GetComponentsInChildren<MeshRenderer>();
            mChildColliders = GetComponentsInChildren<Collider>();
        }

        private void OnTriggerEnter(Collider other)
        {
            if (!other.CompareTag("Player")) return;
            // The player's collider needs a Rigidbody on itself or on a parent. Example: with
            // Durability 10, a car moving at 8 per second returns here without breaking the prop.
            mHitVelocity = other.gameObject.GetComponentInParent<Rigidbody>().velocity;
            if (Mathf.Abs(mHitVelocity.magnitude) < Durability) return;

            if (Shell != null)
            {
                Shell.enabled = false;
            }
            mCollider.enabled = false;
            mOtherObject = other;

            foreach (var rigidbody in mChildRigidBodies)
            {
                rigidbody.isKinematic = false;
                rigidbody.useGravity = true;
            }
            // The broken material is applied only when one is assigned.
            if (BrokenMat != null) foreach (var renderer in mChildRenderers) renderer.material = BrokenMat;
            foreach (var particleSystem in ParticleSystems)
            {
                if (particleSystem != null)
                {
                    particleSystem.Play();
                }
            }
            for (int index = 0; index < WillBeHiddenObjects.Length; index++)
            {
                WillBeHiddenObjects[index].SetActive(false);
            }
            dispatcher.Dispatch(GameEvent.PlayAudio, ClipType);
            StartCoroutine(DestroyThyself());
            mIsBroken = true;
        }

        private void Update()
        {
            if (mIsBroken)
            {
                mAlpha -= Time.deltaTime * .4f;
                // Alpha is inside this window roughly 0.75 to 1 second after the break, and the
                // child colliders are switched off during that span.
                if (mAlpha > .6f && mAlpha < .7f)
                {
                    foreach (var collider in mChildColliders)
                    {
                        collider.enabled = false;
                    }
                }
                foreach (var meshRenderer in mChildRenderers)
                {
                    meshRenderer.material.SetFloat("_Alpha", mAlpha);
                }
            }
        }
        
        private IEnumerator DestroyThyself()
        {
            yield return new WaitForEndOfFrame();
            // The explosion centre is the midpoint of prop and car: a prop at (0,0,0) and a car at
            // (2,0,4) give (1,0,2).
            var exp = (transform.position + mOtherObject.transform.position) / 2;
            foreach (var rb in mChildRigidBodies)
            {
                // The force ranges from 450 to 600 within a radius of 30, so each piece gets a
                // different push.
                rb.AddExplosionForce(500 * Random.Range(.9f, 1.2f), exp, 30f);
            }
            yield return new WaitForSeconds(4);
            gameObject.SetActive(false);
        }
    }
}
