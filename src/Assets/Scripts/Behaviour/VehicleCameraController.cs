/*
 * The race camera on the main camera. SmoothFollow keeps it behind the target (the car) at the
 * smoothFollow distance and height, turning after the car's heading with rotationDamping and rising
 * or sinking with heightDamping, and looks at a point viewHeightRatio of the height above the car.
 * With followVelocity (the reverse camera) it turns after the direction the car moves in instead.
 * While the car burns nitro the distance and height ease by the difference between the nitro and
 * default settings (mNosDistance - mDefaultDistance, mNosHeight - mDefaultHeight). MouseOrbit
 * (the free camera) circles the car as the mouse drags, from where the camera was; LookAt stays in
 * place and looks at the car.
 */
using System;
using Assets.Scripts.Config;
using EVP;
using UnityEngine;

namespace Assets.Scripts.Behaviour
{
    public class VehicleCameraController : MonoBehaviour
    {
        public enum Mode
        {
            SmoothFollow,
            MouseOrbit,
            LookAt
        }

        [Serializable]
        public class SmoothFollowSettings
        {
            public float Distance = 4f;
            public float height = 2.7f;
            public float viewHeightRatio = 0.5f;
            public float heightDamping = 2f;
            public float rotationDamping = 3f;
            public bool followVelocity;

            public float mDefaultDistance = 4f;
            public float mDefaultHeight = 2.7f;
            public float mNosDistance = 3f;
            public float mNosHeight = 2.25f;
        }

        private const float NosBlendSpeed = 2f;
        private const float MinFollowVelocity = 1f;
        private const float MinOrbitPitch = 5f;
        private const float MaxOrbitPitch = 85f;

        public Mode mode = Mode.SmoothFollow;
        public Transform target;
        public SmoothFollowSettings smoothFollow = new SmoothFollowSettings();

        private Transform _cachedTarget;
        private VehicleController _controller;
        private Rigidbody _body;
        private float _nosBlend;

        private bool _orbiting;
        private float _orbitYaw;
        private float _orbitPitch;
        private float _orbitDistance;

        private void LateUpdate()
        {
            if (target == null)
            {
                return;
            }

            if (_cachedTarget != target)
            {
                _cachedTarget = target;
                _controller = target.GetComponent<VehicleController>();
                _body = target.GetComponent<Rigidbody>();
            }

            if (mode != Mode.MouseOrbit)
            {
                _orbiting = false;
            }

            switch (mode)
            {
                case Mode.SmoothFollow:
                    SmoothFollow();
                    break;
                case Mode.MouseOrbit:
                    MouseOrbit();
                    break;
                case Mode.LookAt:
                    transform.LookAt(target.position);
                    break;
            }
        }

        private void SmoothFollow()
        {
            bool nos = _controller != null && _controller.nosInput > 0f;
            _nosBlend = Mathf.MoveTowards(_nosBlend, nos ? 1f : 0f, NosBlendSpeed * Time.deltaTime);

            float distance = smoothFollow.Distance + (smoothFollow.mNosDistance - smoothFollow.mDefaultDistance) * _nosBlend;
            float height = smoothFollow.height + (smoothFollow.mNosHeight - smoothFollow.mDefaultHeight) * _nosBlend;

            Vector3 heading = target.forward;
            if (smoothFollow.followVelocity && _body != null)
            {
                Vector3 velocity = _body.velocity;
                velocity.y = 0;
                if (velocity.magnitude > MinFollowVelocity)
                {
                    heading = velocity;
                }
            }

            float wantedYaw = Mathf.Atan2(heading.x, heading.z) * Mathf.Rad2Deg;
            float yaw = Mathf.LerpAngle(transform.eulerAngles.y, wantedYaw, smoothFollow.rotationDamping * Time.deltaTime);
            float y = Mathf.Lerp(transform.position.y, target.position.y + height, smoothFollow.heightDamping * Time.deltaTime);

            Vector3 position = target.position - Quaternion.Euler(0, yaw, 0) * Vector3.forward * distance;
            position.y = y;
            transform.position = position;
            transform.LookAt(target.position + Vector3.up * height * smoothFollow.viewHeightRatio);
        }

        private void MouseOrbit()
        {
            if (!_orbiting)
            {
                Vector3 offset = transform.position - target.position;
                _orbitDistance = offset.magnitude;
                _orbitYaw = Mathf.Atan2(-offset.x, -offset.z) * Mathf.Rad2Deg;
                _orbitPitch = _orbitDistance > 0f ? Mathf.Asin(offset.y / _orbitDistance) * Mathf.Rad2Deg : MinOrbitPitch;
                _orbiting = true;
            }

            if (Input.GetMouseButton(0))
            {
                _orbitYaw += Input.GetAxis("Mouse X") * GameConfig.CameraOrbitSpeed;
                _orbitPitch -= Input.GetAxis("Mouse Y") * GameConfig.CameraOrbitSpeed;
            }
            _orbitPitch = Mathf.Clamp(_orbitPitch, MinOrbitPitch, MaxOrbitPitch);

            transform.position = target.position + Quaternion.Euler(_orbitPitch, _orbitYaw, 0) * new Vector3(0, 0, -_orbitDistance);
            transform.LookAt(target.position);
        }
    }
}
