/*
 * Orbits the garage camera around a target. In standard mode, each LateUpdate turns a one-finger
 * drag into target angle and height phases and tweens the real phases toward them. It then places
 * the camera on a circle of the given radius around the target, looks at the target and slides the
 * camera sideways by xShift. FocusObject leaves standard mode, remembers the camera pose and flies
 * to the object's View child. CameraRelease tweens back to that pose and restores standard mode
 * when the move completes. While locked is true, the orbit freezes.
 */
using System.Collections;
using DG.Tweening;
using JetBrains.Annotations;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;
using Assets.Scripts.Event;
using Assets.Scripts.View.Menu;
using Assets.Scripts.View.Menu.Garage;

namespace Assets.Scripts.View.Garage
{
    public class GarageCameraController : EventView
    {
        public Transform target;
        public Camera garageCamera;
        public float radius = 12.0f;
        public float xSensitivity = 0.01f;
        public float ySensitivity = 0.01f;
        public float xShift;
        /// <summary>
        /// lastPos is the previous touch position. delta is this frame's drag, zeroed at the end of
        /// each standard-mode LateUpdate.
        /// </summary>
        private Vector3 lastPos;
        private Vector3 delta;
        private Vector3 targetPosition;
        /// <summary>
        /// xPhase is the orbit angle in radians fed to Sin and Cos, and yPhase is the height above
        /// the target. The phase targets take drag input, and the phases chase them through tweens.
        /// </summary>
        private float xPhase;
        private float yPhase;
        private float xPhaseTarget;
        private float yPhaseTarget;


        /// <summary>
        /// False while focused on an object. LateUpdate and MoveToTarget do nothing until
        /// CameraRelease sets it back.
        /// </summary>
        private bool standartMode = true;
        private bool shiftEnabled = true;
        public bool locked;

        private Vector3 lastCameraPosition;
        private Quaternion lastCameraRotation;
        private float currentShift;

        private Tween focusTween;
        private Tween releaseTween;

        public void OnPopupClosed(IEvent payload)
        {
            locked = false;
        }

        public void OnPopupOpened(IEvent payload)
        {
            locked = true;
        }

        [UsedImplicitly]
        void Start()
        {
            // Each phase starts equal to its target, so no tween moves the camera before the first
            // drag.
            xPhaseTarget = xPhase = -11.97f;
            yPhaseTarget = yPhase = 1.08f;
            var defaultFOV = garageCamera.GetComponent<CameraAspectRatioAdapter>().defaultFieldOfView;
            garageCamera.GetComponent<Camera>().fieldOfView = defaultFOV + 45;
            // Only the first touch is read in LateUpdate.
            Input.multiTouchEnabled = false;
            StartCoroutine(CreateOpeningEffect());
        }

        IEnumerator CreateOpeningEffect()
        {
            // The field of view stays 45 wider for about two seconds, then narrows back to the
            // default over three seconds.
            yield return new WaitForSeconds(0.01f);
            var defaultFOV = garageCamera.GetComponent<CameraAspectRatioAdapter>().defaultFieldOfView;
            garageCamera.GetComponent<Camera>().fieldOfView = defaultFOV + 45;
            yield return new WaitForSeconds(2f);
            garageCamera.GetComponent<Camera>().DOFieldOfView(defaultFOV, 3f);
        }
        public void Reset()
        {
        }

        [UsedImplicitly]
        void LateUpdate()
        {
            // Locking skips everything, including the reset of delta.
            if (locked) return;

            if (standartMode)
            {
                if (Input.touches.Length > 0)
                {
                    var touch = Input.GetTouch(0);
                    if (touch.phase == TouchPhase.Began)
                    {
                        lastPos = touch.position;
                    }
                    if (touch.phase == TouchPhase.Moved)
                    {
                        delta = new Vector3(touch.position.x, touch.position.y, 0) - lastPos;
                        lastPos = touch.position;
                    }
                }
                // A 100-pixel rightward drag with xSensitivity 0.01 adds 1 radian to xPhaseTarget.
                // An upward drag lowers yPhaseTarget, which is then held within 0.2 to 2.
                xPhaseTarget += (delta.x * xSensitivity);
                yPhaseTarget -= (delta.y * ySensitivity);
                yPhaseTarget = Mathf.Clamp(yPhaseTarget, 0.2f, 2f);
                // A fresh two-second tween toward the current targets starts every frame, so the
                // phases ease toward the latest drag.
                DOTween.To(() => xPhase, x => xPhase = x, xPhaseTarget, 2f);
                DOTween.To(() => yPhase, x => yPhase = x, yPhaseTarget, 2f);

                // With xPhase 0 and radius 12, the camera sits at offset (0, yPhase, 12) from the
                // target.
                targetPosition.x = Mathf.Sin(xPhase) * radius;
                targetPosition.y = yPhase;
                targetPosition.z = Mathf.Cos(xPhase) * radius;

                targetPosition += target.transform.position;

                garageCamera.transform.position = targetPosition;
                garageCamera.transform.LookAt(target.transform);
                // Applied after LookAt, so the move is sideways in camera space. A positive xShift
                // moves the camera left, and a negative one moves it right.
                garageCamera.transform.Translate(Vector3.left * xShift, Space.Self);
                delta = Vector3.zero;
            }
        }

        /// <summary>
        /// Tweens xShift to the given value over one second, and only in standard mode.
        /// </summary>
        public void MoveToTarget(float target)
        {
            if (standartMode)
            {
                DOTween.To((() => xShift), x => xShift = x, target, 1f);
            }
        }

        public void FocusObject(GameObject go)
        {
            // Stops tweens on the camera transform, such as a running release, so they don't fight
            // the focus move.
            DOTween.Kill(garageCamera.transform, false);

            standartMode = false;
            // This pose is what CameraRelease returns to.
            lastCameraPosition = new Vector3(garageCamera.transform.position.x, garageCamera.transform.position.y, garageCamera.transform.position.z);
            lastCameraRotation = new Quaternion(garageCamera.transform.rotation.x, garageCamera.transform.rotation.y, garageCamera.transform.rotation.z, garageCamera.transform.rotation.w);
            // The destination is the position of the focused object's child named View.
            var pos = go.transform.Find("View");
            focusTween = garageCamera.GetComponent<Camera>().transform.DOMove(pos.position, 1f).OnUpdate(() =>
            {
                // Each update of the move starts a half-second look-at toward the object, which
                // keeps the camera aimed at it during the flight.
                garageCamera.transform.DOLookAt(go.transform.position, 0.5f, AxisConstraint.None, null);
            });
        }

        public void CameraRelease()
        {
            DOTween.Kill(garageCamera.transform, false);
            // Rotation takes 0.9 s and position 1 s. Standard mode resumes only when the position
            // tween completes, so the orbit can't overwrite the return.
            garageCamera.transform.DOLocalRotateQuaternion(lastCameraRotation, 0.9f);
            garageCamera.transform.DOMove(lastCameraPosition, 1f).OnComplete(() =>
            {
                standartMode = true;
            });
        }
    }
}
