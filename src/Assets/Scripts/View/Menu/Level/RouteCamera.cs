/*
 * Drives an orthographic map camera that the player drags sideways across a level route, then
 * eases toward a clamped target position. Each frame Update reads mouse or touch input through
 * UpdateCameraPositions, which moves the shared _targetPos. KeepInRange then clamps that target,
 * and the transform is lerped toward it. Presses that start over UI lock dragging until release.
 * Init must run before the other calls, because it caches the Camera and sets the limit rectangle.
 * Center snaps to a route marker, and the paging methods measure the route in screen-widths.
 */
using Assets.Scripts.Model;
using JetBrains.Annotations;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.EventSystems;
using Vector3 = UnityEngine.Vector3;

namespace Assets.Scripts.View.Menu.Level
{
    [RequireComponent(typeof (Camera))]
    public class RouteCamera : EventView
    {
        /// <summary>
        /// Parent whose children are the route markers, addressed 1-based by Center.
        /// </summary>
        public Transform Markers;
        /// <summary>
        /// World units moved per pixel of pointer drag.
        /// </summary>
        private const float MouseSensitivity = 0.2f;
        private const float MomentumCoeff = 2.65f;
        private const float Smoothing = 6f;
        /// <summary>
        /// Pointer position recorded at the moment of the press.
        /// </summary>
        private Vector3 _lastPosition;
        /// <summary>
        /// Camera position at the moment of the press; the drag offset is applied to this.
        /// </summary>
        private Vector3 _downPosition;
        /// <summary>
        /// Position the camera eases toward each frame, clamped by KeepInRange.
        /// </summary>
        private Vector3 _targetPos = Vector3.zero;
        private PointerEventData _eventDataCurrentPosition;
        private System.Collections.Generic.List<RaycastResult> _results;
        private Vector3 _tempPos;
        private Vector3 _deltaPos;

        /// <summary>
        /// Locked means the press began over UI, so the camera must ignore it until release.
        /// Pressed means the camera is being dragged.
        /// </summary>
        private enum RouteMoveState
        {
            None,
            Pressed,
            Locked
        }

        private RouteMoveState _routeMoveState;
        private Vector3 _lastDeltaPos;
		
        /// <summary>
        /// Used as min/max bounds, not as a position and size: x is clamped to 0..2550, and y is
        /// clamped to 0..0, which pins y at 0.
        /// </summary>
        private Rect cameraLimitRect;
		
        public Transform ground;
        private Camera _camera;
        private Vector3 leftPosition;
        private Vector3 rightPosition;
        public Transform LeftBorder;
        public Transform RightBorder;

        /// <summary>
        /// Moves the target by whole screen widths; a negative factor pages left. The result is
        /// clamped on the next Update.
        /// </summary>
        public void GotoNextPage(int pagingFactor)
        {
            var mainCameraHeight = 2f * _camera.orthographicSize;
            var width = mainCameraHeight * _camera.aspect;
            _targetPos += Vector3.right * width * pagingFactor;
        }

        /// <summary>
        /// Truncates the target x in screen widths and clamps it to 0..GetTotalPage(). For example,
        /// orthographicSize 5 and aspect 1.6 give a width of 16, so a target x of 40 gives 2.5 and
        /// then page 2.
        /// </summary>
        public int GetPageNumber()
        {
            var mainCameraHeight = 2f * _camera.orthographicSize;
            var width = mainCameraHeight * _camera.aspect;
            var currentSelected = _targetPos.x / width;
            var itFloor = (int)currentSelected;
            var total = GetTotalPage();
            itFloor = Mathf.Clamp(itFloor, 0, total);
            return itFloor;
        }

        /// <summary>
        /// Counts whole screen widths between the two border transforms, truncated. A span of 100
        /// at a width of 16 gives 6.
        /// </summary>
        public int GetTotalPage()
        {
            var mainCameraHeight = 2f * _camera.orthographicSize;
            var width = mainCameraHeight * _camera.aspect;
            return (int) ((RightBorder.position.x - LeftBorder.position.x) / width);
        }

        public void Init()
        {
            // Reassigns the ground material's shader with the one Shader.Find returns for the same
            // shader name.
            ground.GetComponent<SpriteRenderer>().sharedMaterial.shader = Shader.Find(ground.GetComponent<SpriteRenderer>().sharedMaterial.shader.name);

            _tempPos = new Vector3();
            float orthographicSize = gameObject.GetComponent<Camera>().orthographicSize;
            float aspect = gameObject.GetComponent<Camera>().aspect;
            _camera = GetComponent<Camera>();
            // Without this rectangle the clamp would pin x to 0, so Center and dragging both
            // depend on Init running first.
            cameraLimitRect = new Rect(0,0,2550,0);
            Camera.SetupCurrent(GetComponent<Camera>());

            transform.eulerAngles = Vector3.zero;
            _routeMoveState = RouteMoveState.None;

            // Only one touch is processed, so the mouse-based drag code follows a single pointer.
            Input.multiTouchEnabled = false;
        }

        /// <summary>
        /// Returns true when any UI raycaster hits the current pointer position. It returns false
        /// when there is no EventSystem.
        /// </summary>
        private bool IsPointerOverUiObject()
        {   
            if (EventSystem.current == null)
            {
                return false;
            }

            //creating a new pointer event data for touch position
            _eventDataCurrentPosition = new PointerEventData(EventSystem.current) ;
            _results = new System.Collections.Generic.List<RaycastResult> ();

            //setting for touch position
            _eventDataCurrentPosition.position = Input.mousePosition;
            _results.Clear ();

            //raycast result for currently pressed position
            EventSystem.current.RaycastAll (_eventDataCurrentPosition, _results);
            return _results.Count > 0;
        }

        [UsedImplicitly]
        private void Update()
        {
            // Sent every frame, not only once, and carries this camera as the payload.
            dispatcher.Dispatch(RouteCameraEvents.OnRouteCameraInit, this);

            UpdateCameraPositions();
            // The clamp runs after input, so a drag past the bounds never reaches the transform.
            KeepInRange(ref _targetPos);

            if (_routeMoveState == RouteMoveState.Pressed)
            {
                // Reports how far the camera still has to travel on x while the user is dragging.
                dispatcher.Dispatch(RouteCameraEvents.MovedWithTouch, (_targetPos - transform.position).x);
            }

            if (transform.position != _targetPos)
            {
                // Closes about deltaTime*6 of the gap each frame; at 60 fps that is roughly 10%.
                transform.position = Vector3.Lerp(transform.position, _targetPos, Time.deltaTime * Smoothing);
            }

            if (_camera != null)
            {
                var mainCameraHeight = 2f * _camera.orthographicSize;
                var width = mainCameraHeight * _camera.aspect;

                leftPosition = _camera.WorldToViewportPoint(LeftBorder.position);
                rightPosition = _camera.WorldToViewportPoint(RightBorder.position);

                // If the left border appears inside the view (viewport x above 0), the target is
                // pushed right by that viewport fraction. This repeats each frame until the border
                // leaves the view.
                if (leftPosition.x > 0)
                {
                    _targetPos.x += leftPosition.x;
                }

                // Same for the right border: while it sits left of the view's right edge, the
                // target moves left by the gap.
                if (rightPosition.x < 1)
                {
                    _targetPos.x -= Mathf.Abs(1 - rightPosition.x);
                }
            }

            MoveClouds();
        }


        [UsedImplicitly]
        private void LateUpdate()
        {
        }

        private void UpdateCameraPositions()
        {
		
		   // With no EventSystem every press counts as being over UI, so a drag never starts.
		   var isEventSystemNull = (EventSystem.current == null);
            bool result = IsPointerOverUiObject();
         
            // A press over UI locks the camera for the whole press, even if the pointer later
            // leaves the UI.
            if (Input.GetMouseButtonDown(0) )
            {
                if (isEventSystemNull || result)
                {
                    _routeMoveState = RouteMoveState.Locked;

                }
            }

            if (Input.GetMouseButtonUp(0) && _routeMoveState==RouteMoveState.Locked)
            {
               _routeMoveState = RouteMoveState.None;   
            }

            // While hovering UI with no active drag, nothing further happens. An ongoing drag is
            // still allowed to continue over UI.
            if (isEventSystemNull || result)
            {
                if (_routeMoveState == RouteMoveState.None)
                    return;
            }

            if (_routeMoveState == RouteMoveState.Locked)
                return;

            if (Input.GetMouseButtonDown(0))
            {
                _routeMoveState = RouteMoveState.Pressed;
                _lastPosition = Input.mousePosition;
                _downPosition = transform.position;
            }

            // The release frame turns the last motion into momentum and ends the drag.
            if (_routeMoveState == RouteMoveState.Pressed && !Input.GetMouseButton(0))
            {
                // Uses the previous frame's delta minus the current one, which is the negative of
                // the last frame's pointer movement. For example, deltas of 100 then 110 pixels
                // give -10.
                CalcualteMomentum(_lastDeltaPos - (Input.mousePosition - _lastPosition));
                _routeMoveState = RouteMoveState.None;
                return;
            }

            if (!Input.GetMouseButton(0))
            {
                _routeMoveState = RouteMoveState.None;
                return;
            }

            _deltaPos = Input.mousePosition - _lastPosition;
            _lastDeltaPos = _deltaPos;

            // The camera moves opposite to the finger. A 100-pixel drag to the right puts the
            // target at 20 units left of where the press began.
            _targetPos.x = _downPosition.x - _deltaPos.x * MouseSensitivity;
            _targetPos.y = _downPosition.y - _deltaPos.y * MouseSensitivity;
            _targetPos.z = -2f;
        }

        /// <summary>
        /// Adds a one-off push to the target, scaled by 2.65 and deltaTime. A -10 delta at
        /// deltaTime 0.016 moves x by about -0.42.
        /// </summary>
        private void CalcualteMomentum(Vector3 momentumDelta)
        {
            _targetPos.x += momentumDelta.x * MomentumCoeff * Time.deltaTime;
            _targetPos.y += momentumDelta.y * MomentumCoeff * Time.deltaTime;
        }

        private void MoveClouds()
        {
        }

        private void ForceBorders()
        {
        }

        /// <summary>
        /// Clamps the position to cameraLimitRect and always forces z to -20, whatever z it was
        /// given.
        /// </summary>
        private void KeepInRange(ref Vector3 targetPosition)
        {	
			_tempPos = targetPosition;
			_tempPos.x = Mathf.Clamp(_tempPos.x, cameraLimitRect.x, cameraLimitRect.width);
			_tempPos.y = Mathf.Clamp(_tempPos.y, cameraLimitRect.y, cameraLimitRect.height);
			_tempPos.z = -20;
			targetPosition = _tempPos;
        }

        /// <summary>
        /// Index is 1-based and is clamped to 1..childCount-1, so the marker used is at most child
        /// childCount-2. When unlocked and not on the first marker, the camera is placed one marker
        /// step past it, away from the previous marker. For example, a previous marker at x 10 and
        /// the current one at x 20 give x 30.
        /// </summary>
        public void Center(int index, bool unlocked)
        {
            if (index <= 0)
                index = 1;
            if (index >= Markers.childCount)
                index = Markers.childCount - 1;
            var marker = Markers.GetChild(index - 1);
            if (unlocked && index > 1)
            {
                var next = Markers.GetChild(index - 2).position - marker.position;
                _tempPos = marker.position - next;
            }
            else
            {
                _tempPos = marker.position;
            }

            _tempPos.z = -20;
            // Snaps the transform immediately so no lerp animation plays. The target is then
            // clamped separately.
            transform.position = _tempPos;
            _targetPos = _tempPos;
            _targetPos.z = -2;
            KeepInRange(ref _targetPos);
            MoveClouds();
        }
    }
}
