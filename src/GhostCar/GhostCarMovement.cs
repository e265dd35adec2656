/*
 * Replays a recorded drive on a ghost car. Each physics step takes the next sample and applies its
 * position, rotation, velocity and angular velocity to the rigidbody. It also sets front steering
 * and motor torque from the sample's i and s values and moves and spins the wheel models. Start
 * caches components and sets replay to begin at sample 5. StartGhostMovement fixes the sample
 * count, and replay advances one sample per FixedUpdate until that count or StopGhostMovement.
 * Near the player the ghost's material _Transparency value falls, away from the player it rises
 * again, and at the last sample the wheels brake.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GhostCar
{
    using GhostTransform = GhostCarView.GhostTransform;

    public class GhostCarMovement : MonoBehaviour
    {
        /// <summary>
        /// Recorded samples, read in order by index and filled from outside this class.
        /// </summary>
        public List<GhostTransform> ghostTransform = new List<GhostTransform>();

        /// <summary>
        /// Wheel model transforms, in the same order as the child WheelColliders; entries 0 and 1
        /// are treated as the front-left and front-right wheels.
        /// </summary>
        [Header("Public Atanması Gerekiyor")] public Transform[] wheelModels = new Transform[4];

        private Rigidbody rBody;
        private Vector3 front = Vector3.zero;
        private Quaternion frontQuat = default(Quaternion);

        /// <summary>
        /// Overwritten in Start by the child WheelColliders in hierarchy order.
        /// </summary>
        [HideInInspector] public WheelCollider[] wheelColliders = new WheelCollider[4];

        /// <summary>
        /// Next sample to replay. Start sets it to 5, so the first five samples are never applied.
        /// </summary>
        public int index;

        [HideInInspector] public GameObject playerObject;

        private Renderer[] childRenderers;

        /// <summary>
        /// Value last written to every material's _Transparency; each fade clamps it between its
        /// Min and Max.
        /// </summary>
        private float fadeAlphaValue = 0.5f;

        private Vector3 flTempEuler;
        private Vector3 frTempEuler;

        private WheelCollider flCollider;
        private WheelCollider frCollider;

        private Transform flModelTransform;
        private Transform frModelTransform;



        public bool isWheelTurning;
        public bool isReachedFinish;

        private float distanceBetweenPlayer;

        private bool isReplaying;
        /// <summary>
        /// Sample count taken by StartGhostMovement; samples added after that call are not
        /// replayed.
        /// </summary>
        private int transformCount;

        public void Start()
        {
            isWheelTurning = true;
            index = 5;

            rBody = GetComponent<Rigidbody>();

            wheelColliders = transform.GetComponentsInChildren<WheelCollider>();

            // Gathered once; the fades change the materials of exactly these renderers.
            if (childRenderers == null)
            {
                childRenderers = GetComponentsInChildren<Renderer>();
            }

            flModelTransform = wheelModels[0].transform;
            frModelTransform = wheelModels[1].transform;
            flCollider = wheelColliders[0];
            frCollider = wheelColliders[1];
        }

        public void StartGhostMovement()
        {
            transformCount = ghostTransform.Count;

            isReplaying = true;
        }

        public void StopGhostMovement()
        {
            isReplaying = false;
        }

        private void FixedUpdate()
        {
            // One sample per physics step, so replay speed follows the fixed timestep, not the
            // frame rate.
            if (isReplaying && index < transformCount)
            {
                var gt = ghostTransform[index];

                rBody.MovePosition(gt.p);
                rBody.MoveRotation(gt.r);
                rBody.velocity = gt.v;
                rBody.angularVelocity = gt.av;

                // The sample's i is scaled to a steer angle; i = 0.5 gives 15 degrees on both
                // front wheels.
                flCollider.steerAngle = gt.i * 30f;
                frCollider.steerAngle = gt.i * 30f;

                // Once the last sample clears isWheelTurning, motor torque and wheel model updates
                // stop for every wheel.
                for (var i = 0; isWheelTurning && i < wheelColliders.Length; i++)
                {
                    //Wheel motor
                    wheelColliders[i].motorTorque = gt.s / 15f;

                    //Get data from WheelCollider
                    wheelColliders[i].GetWorldPose(out front, out frontQuat);

                    //Set wheel model's transform
                    wheelModels[i].transform.position = front;
                    // Each step spins the model s*2 degrees about its local x axis, and the motor
                    // gets s/15; s = 30 gives 60 degrees and torque 2.
                    wheelModels[i].transform.Rotate((gt.s * 2f), 0, 0);
                }

                // Front wheel model yaw becomes the collider's steer angle minus the model's local
                // z angle; x and z stay as they are.
                flTempEuler.x = flModelTransform.localEulerAngles.x;
                flTempEuler.y = flCollider.steerAngle - flModelTransform.localEulerAngles.z;
                flTempEuler.z = flModelTransform.localEulerAngles.z;
                frTempEuler.x = frModelTransform.localEulerAngles.x;
                frTempEuler.y = frCollider.steerAngle - frModelTransform.localEulerAngles.z;
                frTempEuler.z = frModelTransform.localEulerAngles.z;
                flModelTransform.localEulerAngles = flTempEuler;
                frModelTransform.localEulerAngles = frTempEuler;

                if (!isReachedFinish)
                {
                    // On the last sample every wheel gets a very large brake torque so the ghost
                    // stops.
                    if (index == ghostTransform.Count - 1)
                    {
                        for (var i = 0; i < wheelColliders.Length; i++)
                        {
                            isWheelTurning = false;
                            wheelColliders[i].brakeTorque = 100000f;
                        }
                    }
                    else
                    {
                        distanceBetweenPlayer = Vector3.Distance(transform.position, playerObject.transform.position);

                        if (distanceBetweenPlayer < 3.0f)
                        {
                            // Whichever car is farther from the world origin counts as ahead.
                            if (transform.position.sqrMagnitude >
                                playerObject.transform.position.sqrMagnitude) //Ghost Car is a head of player
                            {
                                // When the ghost is ahead, the value falls no lower than 0.3; when
                                // the player is ahead, it can fall to 0.
                                FadeOut(0.3f, 1f);
                            }
                            else //Player is a head of ghost car
                            {
                                FadeOut(0f, 1f);
                            }
                        }
                        else
                        {
                            // Beyond 3 units from the player the value rises back, up to 1.
                            FadeIn(0.3f, 1f);
                        }
                    }
                }
                index++;
            }

            // After the last sample, the value keeps falling toward 0 each step unless the car is
            // flagged as having reached the finish.
            if (index == transformCount && !isReachedFinish)
            {
                FadeOut(0f, 1f);
            }
        }

        void FadeIn(float Min, float Max)
        {
            // Returns once within 0.01 of Max. Each call adds 0.05, so starting from 0.5 the value
            // reaches 1 after 10 calls.
            if (fadeAlphaValue > Max - 0.01f)
            {
                return;
            }

            fadeAlphaValue += 0.05f;
            fadeAlphaValue = Mathf.Clamp(fadeAlphaValue, Min, Max);
            for (int i = 0; i < childRenderers.Length; i++)
            {
                for (int j = 0; j < childRenderers[i].materials.Length; j++)
                {
                    // Renderer.materials returns this renderer's own material instances, so only
                    // this ghost's appearance changes.
                    childRenderers[i].materials[j].SetFloat("_Transparency", fadeAlphaValue);
                }
            }
        }

        void FadeOut(float Min, float Max)
        {
            // Each call removes 0.01, five times slower than FadeIn; going from 1 to 0.3 takes 70
            // calls.
            if (fadeAlphaValue < Min)
            {
                return;
            }

            fadeAlphaValue -= 0.01f;
            fadeAlphaValue = Mathf.Clamp(fadeAlphaValue, Min, Max);
            for (int i = 0; i < childRenderers.Length; i++)
            {
                for (int j = 0; j < childRenderers[i].materials.Length; j++)
                {
                    childRenderers[i].materials[j].SetFloat("_Transparency", fadeAlphaValue);
                }
            }
        }
    }
}
