/*
 * Stand-in for EVP (Edy's Vehicle Physics): the vehicle controller component. It keeps the inputs and
 * settings that the game sets and reads; it runs no vehicle simulation. The speed comes from the
 * car's Rigidbody and the grounded wheels from the wheels' WheelColliders.
 */
using System;
using System.Linq;
using UnityEngine;

namespace EVP
{
    [RequireComponent(typeof(Rigidbody))]
    public class VehicleController : MonoBehaviour
    {
        public enum CenterOfMassMode
        {
            Transform,
            Parametric
        }

        [Serializable]
        public class Wheel
        {
            public WheelCollider wheelCollider;
            public Transform wheelTransform;
        }

        /// <summary>
        /// The car's wheels. Left empty, Awake takes the WheelColliders under the car, each one being
        /// its own wheel's transform.
        /// </summary>
        public Wheel[] wheels = new Wheel[0];

        public float throttleInput;
        public float brakeInput;
        public float steerInput;
        public float nosInput;
        public bool reverseMode;
        public bool gearZero;

        public float maxSpeedForward = 20f;
        public float maxBrakeForce = 3000f;
        public float maxSteerAngle = 24f;
        public float forceCurveShape = 0.25f;

        public float nosTankCapacity = 100f;
        public float nosRefillRate = 0.15f;

        public float tireFriction = 1.8f;
        public float rollingResistance = 0.13f;
        public float antiRoll = 1f;
        public float brakeSlip;
        public float driveSlip;
        public float driveToMaxSlip;
        public float brakeToMaxSlip;
        public float tractionAssist;
        public float brakeAssist;

        public float wheelMass;
        public float wheelDampingRate;
        public float jointSpringRate;
        public float jointDampingRate;

        public CenterOfMassMode centerOfMassMode = CenterOfMassMode.Parametric;
        public Transform centerOfMassTransform;
        public float centerOfMassPosition = 0.5f;
        public float centerOfMassHeightOffset = -0.5f;

        public bool skidEnabled;
        public bool skidProgress;

        /// <summary>The speed along the car's forward axis (negative when it moves backwards).</summary>
        public float speed
        {
            get
            {
                Rigidbody body = GetComponent<Rigidbody>();
                return body == null ? 0f : Vector3.Dot(body.velocity, transform.forward);
            }
        }

        private void Awake()
        {
            if (wheels == null || wheels.Length == 0)
            {
                wheels = GetComponentsInChildren<WheelCollider>(true)
                    .Select(c => new Wheel { wheelCollider = c, wheelTransform = c.transform })
                    .ToArray();
            }
        }

        public int GetGroundedWheelCount()
        {
            return wheels.Count(w => w != null && w.wheelCollider != null && w.wheelCollider.enabled && w.wheelCollider.isGrounded);
        }

        /// <summary>Puts the car at the position with the rotation (Euler angles) and stops it.</summary>
        public void ResetVehicle(Vector3 position, Vector3 eulerAngles)
        {
            transform.position = position;
            transform.rotation = Quaternion.Euler(eulerAngles);
            Rigidbody body = GetComponent<Rigidbody>();
            if (body != null)
            {
                body.velocity = Vector3.zero;
                body.angularVelocity = Vector3.zero;
            }
        }
    }
}
