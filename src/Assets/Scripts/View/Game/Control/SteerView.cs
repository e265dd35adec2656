/*
 * Turns pointer drags on a UI steering wheel into a clamped wheel angle and eases it back to
 * centre once released. The pointer handlers only record whether the wheel is held and where the
 * pointer is. Update does the angle maths each frame, changing the angle by how far the pointer's
 * direction from the wheel centre has swung since the previous frame. It then writes the negated
 * angle to the wheel's Z rotation. Other code reads the result through Value, a signed fraction.
 */
using Assets.Scripts.Config;
using JetBrains.Annotations;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Assets.Scripts.View.Game.Control
{
    public class SteerView :     EventView,
                                 IPointerDownHandler,
                                 IPointerUpHandler,
                                 IDragHandler,
                                 IEndDragHandler {

        /// <summary>
        /// Limit on the wheel angle in degrees, read from GameConfig in Start; the angle stays
        /// within plus or minus this.
        /// </summary>
        private float _maxAngle;
        /// <summary>
        /// Degrees removed from the angle on each frame the wheel is not held. The step is not
        /// scaled by frame time, so the return speed depends on frame rate.
        /// </summary>
        private float _wheelFreeSpeed;

        /// <summary>
        /// Pointer movements within this many units of the wheel centre do not turn the wheel. Near
        /// the centre the direction angle swings sharply.
        /// </summary>
        private const float CenterDeadZoneRadius = 5f;
        private RectTransform _wheelRect;
        /// <summary>
        /// Current signed wheel angle in degrees; positive is clockwise.
        /// </summary>
        private float _wheelAngle;
        /// <summary>
        /// Pointer direction angle from the previous frame, the baseline for each frame's change.
        /// </summary>
        private float _wheelTempAngle;
        private float _wheelNewAngle;
        private bool _isHold;
        /// <summary>
        /// Captured once in Start from the rect's position; all pointer angles are measured from
        /// this point.
        /// </summary>
        private Vector2 _wheelCenter;
        private Vector2 _touchPos;

        public float Value
        {
            // Divides by 110% of the limit, so full lock gives about ±0.91 rather than ±1. For
            // example, with a 90 degree limit and the wheel at 90, Value is 90/99, about 0.909.
            get { return _wheelAngle/(_maxAngle*1.1f); }
        }

        // Use this for initialization
        protected override void Start () {
            base.Start();
            _wheelRect = GetComponent<RectTransform>();
            _wheelCenter = _wheelRect.position;
            _maxAngle = GameConfig.SteerMaxAngle;
            _wheelFreeSpeed = GameConfig.SteerRestoreSpeed * 100;
        }

        // Update is called once per frame
        [UsedImplicitly]
        void Update () {
            if (_wheelRect == null)
            {
                return;
            }

            if (_isHold) {
                // Vector2.Angle is unsigned (0 to 180), so which side of centre the pointer is on
                // decides the sign below. Swinging from straight up to the right raises the angle
                // from 0 to 90 and turns the wheel +90; the same swing to the left gives -90.
                _wheelNewAngle = Vector2.Angle(Vector2.up, _touchPos - _wheelCenter);
                // Inside the dead zone the angle is left alone, but _wheelTempAngle is still
                // refreshed below, so leaving the zone does not cause a jump.
                if (Vector2.Distance(_touchPos, _wheelCenter) > CenterDeadZoneRadius) {
                    if (_touchPos.x > _wheelCenter.x) {
                        _wheelAngle += _wheelNewAngle - _wheelTempAngle;
                    }
                    else {
                        _wheelAngle -= _wheelNewAngle - _wheelTempAngle;
                    }
                }

                if (_wheelAngle > _maxAngle) {
                    _wheelAngle = _maxAngle;
                }
                else if (_wheelAngle < -_maxAngle) {
                    _wheelAngle = -_maxAngle;
                }
                // Saved after the clamp, so further dragging past the limit does not build up a
                // hidden angle that would have to be unwound.
                _wheelTempAngle = _wheelNewAngle;
            }
            else if (!Mathf.Approximately(0, _wheelAngle)) {
                var speed = _wheelFreeSpeed;

                // The last step snaps to zero instead of overshooting. With a speed of 3 and an
                // angle of 7 the angle goes 4, 1, then 0. That frame returns before the rotation
                // is written, so the wheel shows zero on the next frame.
                if (Mathf.Abs(speed) > Mathf.Abs(_wheelAngle)) {
                    _wheelAngle = 0;
                    return;
                }

                if (_wheelAngle > 0) {
                    _wheelAngle -= speed;
                }
                else {
                    _wheelAngle += speed;
                }
            }
            // Negated because a positive Z rotation in Unity turns the rect counter-clockwise,
            // while a positive wheel angle means clockwise.
            _wheelRect.localEulerAngles = new Vector3(_wheelRect.localEulerAngles.x, _wheelRect.localEulerAngles.y, -_wheelAngle);
        }

        public void OnPointerDown(PointerEventData data) {
            data.Use();
            _isHold = true;
            _touchPos = data.position;
            // Sets the baseline so the first Update after touching measures change from here and
            // does not jump to the touch direction.
            _wheelTempAngle = Vector2.Angle(Vector2.up, data.position - _wheelCenter);
        }

        public void OnPointerUp(PointerEventData data) {
            data.Use();
            _isHold = false;
        }

        public void OnDrag(PointerEventData data) {
            data.Use();
            _touchPos = data.position;
        }

        public void OnEndDrag(PointerEventData data) {
            data.Use();
            // A drag ending also releases the wheel, matching OnPointerUp.
            _isHold = false;
        }
    }
}
