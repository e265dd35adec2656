/*
 * Moves the level editor's camera from keyboard and mouse input in one of two modes set by
 * CameraTypeChanged: a perspective camera orbiting a target, or a fixed-angle orthographic map
 * view. The target is an empty GameObject created in Start and moved by SetCameraTarget and
 * SetCameraTargetWithAnim. The free mode looks at that target unless strafing has set
 * dontLookTarget. LateUpdate runs the chosen mode's update each frame, and inputDisabled, set from
 * outside, makes either update return at once. Movement steps are applied per frame, not scaled by
 * frame time.
 */
using DG.Tweening;
using JetBrains.Annotations;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Assets.Scripts.View.Garage
{
    public class EditorCameraView : EventView
    {
        public Camera Camera;
        public Camera SmallCamera;
        
        private GameObject target;
        private Vector3 mouseMoveLastPos;
        private Vector3 mouseMoveDelta;
        private Vector3 mouseRotateDelta;
        private Vector3 mouseRotateLastPos;

        [Inject]
        public CameraModel cameraModel { get; set; }

        public bool freeCamera;
        private float mouseButtonDownTime;

        public bool inputDisabled;
        private bool dontLookTarget;
        private LevelEditorCameraType cameraType;


        public EditorCameraView()
        {
        }

        [UsedImplicitly]
        protected override void Start()
        {
            // The pivot the free camera zooms toward and looks at. It is null until Start runs, so
            // calls that move the target before then throw.
            target = new GameObject("CameraTarget");
            
            if (cameraModel != null)
            {
                cameraModel.camera = Camera;
            }
        }

		
		public void CameraTypeChanged(LevelEditorCameraType CameraType)
		{
			cameraType = CameraType;
			
			// Free resets the camera to its parent's origin with perspective projection; Map
			// switches to orthographic with a fixed pose.
			if (CameraType == LevelEditorCameraType.Free)
			{
				Camera.orthographic = false;
				Camera.nearClipPlane = 0.3f;
	
				Camera.transform.localRotation = Quaternion.Euler(0,0,0);
				Camera.transform.localPosition = Vector3.zero;
			}
			else if(CameraType == LevelEditorCameraType.Map)
			{
				Camera.orthographic = true;
				Camera.orthographicSize = 65;
				// An orthographic camera accepts a negative near plane, which keeps objects behind
				// the camera's position visible in the map view.
				Camera.nearClipPlane = -3000;
				
				Camera.transform.localRotation = Quaternion.Euler(40f,-134f,0);
				Camera.transform.localPosition = new Vector3(50, 75, 85);
			}
			
		}

        [UsedImplicitly]
        void LateUpdate()
        {
	        // Any camera type other than Free takes the map update.
	        if (cameraType == LevelEditorCameraType.Free)
	        {
		        UpdateEditorCamera();
	        }
	        else
	        {
		        UpdateMapCamera();
	        }
        }

	    private void UpdateEditorCamera()
	    {
		    if (inputDisabled) return;

		    // 0.4 units per frame, or 4 with LeftShift held.
		    float movementMultiplier = 0.4f;
		    if (Input.GetKey(KeyCode.LeftShift)) movementMultiplier *= 10;

		    // Q and E move the target and the camera by the same amount, keeping their offset and
		    // so the orbit view.
		    if (Input.GetKey(KeyCode.Q))
		    {
			    if (target != null)
			    {
				    target.transform.Translate(Vector3.down * movementMultiplier);
			    }

			    Camera.transform.Translate(Vector3.down * movementMultiplier);
		    }

		    if (Input.GetKey(KeyCode.E))
		    {
			    if (target != null)
			    {
				    target.transform.Translate(Vector3.up * movementMultiplier);
			    }

			    Camera.transform.Translate(Vector3.up * movementMultiplier);
		    }

		    if (Input.GetKey(KeyCode.W))
		    {
			    if (target != null)
			    {
				    // Moves a fraction of the remaining distance each frame: t = 0.09 * 0.4 =
				    // 0.036, so 3.6% closer per frame, or 36% with Shift.
				    Camera.transform.position = Vector3.Lerp(Camera.transform.position, target.transform.position,
					    0.09f * movementMultiplier);
			    }
		    }

		    if (Input.GetKey(KeyCode.S))
		    {
			    // LerpUnclamped with a negative t moves away from the target along the same line,
			    // by 3.6% of the current distance per frame.
			    Camera.transform.position = Vector3.LerpUnclamped(Camera.transform.position, target.transform.position,
				    -0.09f * movementMultiplier);
		    }

		    if (Input.GetKey(KeyCode.A))
		    {
			    // Strafing stops the LookAt at the end, so the camera keeps its heading until a
			    // new target is set.
			    dontLookTarget = true;
			    Camera.transform.Translate(Vector3.left * movementMultiplier, Space.Self);
		    }

		    if (Input.GetKey(KeyCode.D))
		    {
			    dontLookTarget = true;
			    Camera.transform.Translate(Vector3.right * movementMultiplier, Space.Self);
		    }

		    if (Input.GetMouseButtonDown(0) && !EventSystem.current.IsPointerOverGameObject())
		    {
			    // A second press within 0.2 seconds of the last one counts as a double click and
			    // jumps the camera 60% of the way to the target.
			    if (Time.fixedTime - mouseButtonDownTime < 0.2)
			    {
				    Camera.transform.position = Vector3.Lerp(Camera.transform.position, target.transform.position, 0.6f);
			    }

			    mouseButtonDownTime = Time.fixedTime;
			    mouseMoveLastPos = Input.mousePosition;
		    }

		    if (Input.GetMouseButton(0) && !EventSystem.current.IsPointerOverGameObject())
		    {
			    mouseMoveDelta = Input.mousePosition - mouseMoveLastPos;
			    mouseMoveLastPos = Input.mousePosition;
		    }

		    if (Input.GetAxis("Mouse ScrollWheel") > 0f)
		    {
			    // Scrolling up moves the camera 13% of the way to the target; scrolling down moves
			    // it 13% farther away.
			    Camera.transform.position =
				    Vector3.Lerp(Camera.transform.position, target.transform.position, 0.13f);
		    }
		    else if (Input.GetAxis("Mouse ScrollWheel") < 0f)
		    {
			    Camera.transform.position = Vector3.LerpUnclamped(Camera.transform.position, target.transform.position,
				    -0.13f);
		    }

		    // Pans opposite to the drag at 0.18 units per pixel, so dragging 10 pixels right moves
		    // the camera 1.8 units left. The deltas are then cleared so the camera stops when the
		    // mouse stops.
		    Camera.transform.Translate(-mouseMoveDelta * 0.18f);
		    mouseMoveDelta = mouseRotateDelta = Vector3.zero;

		    if (target != null && !dontLookTarget)
		    {
			    Camera.transform.LookAt(target.transform);
			    SmallCamera.transform.LookAt(target.transform);
		    }
	    }

		/// <summary>
		/// Drag state for the map camera: the cursor position at the press and whether the button
		/// is still held.
		/// </summary>
		Vector3 mousePosition = Vector3.zero;
	    bool isDragging = false;

	    private void UpdateMapCamera()
	    {
		    if (inputDisabled)
		    {
			    return;
		    }
		    
			float movementMultiplier = 0.4f;
			if (Input.GetKey(KeyCode.LeftShift))
			{
				movementMultiplier *= 10;
			}
		    
		    if (Input.GetKey(KeyCode.A))
		    {
			    dontLookTarget = true;
			    Camera.transform.Translate(Vector3.left * movementMultiplier, Space.Self);
		    }

		    if (Input.GetKey(KeyCode.D))
		    {
			    dontLookTarget = true;
			    Camera.transform.Translate(Vector3.right * movementMultiplier, Space.Self);
		    }

		    if (Input.GetAxis("Mouse ScrollWheel") > 0f)
		    {
			    // A larger orthographicSize shows a wider area, so positive scroll zooms out by
			    // one unit and negative scroll zooms in.
			    Camera.orthographicSize += 1;
		    }
		    else if (Input.GetAxis("Mouse ScrollWheel") < 0f)
		    {
			    Camera.orthographicSize -= 1;
		    }

		    if (Input.GetMouseButtonDown(0) && !isDragging)
		    {
			    isDragging = true;
			    mousePosition = Input.mousePosition;
		    }

		    
		    if (Input.GetMouseButtonUp(0))
		    {
			    isDragging = false;
		    }

			// mouseMove is measured from the press position, not from the last frame, so the
			// camera keeps moving while the cursor stays away from that point. A cursor 100 pixels
			// left of the press moves the camera 2.5 units right per frame, or 12.5 with Shift.
			if (isDragging)
			{

				float mouseMove = mousePosition.x - Input.mousePosition.x;
				mouseMove *= 0.025f * (Input.GetKey(KeyCode.LeftShift) ? 5 : 1);
				
				Camera.transform.Translate(Vector3.right * mouseMove, Space.Self);
			}
		    
		   

	    }

		public void SetCameraTarget(GameObject data)
        {
            // dontLookTarget is cleared even when freeCamera stops the target from moving, so the
            // camera resumes looking at the old target.
            dontLookTarget = false;
            if (freeCamera) return;

            target.transform.position = new Vector3(data.transform.position.x, data.transform.position.y,
                data.transform.position.z);
        }

        public void SetCameraTargetWithAnim(GameObject data)
        {
            dontLookTarget = false;
            if (freeCamera) return;

            // DOTween moves the target to the piece over one second, and the free camera keeps
            // looking at it during the tween.
            target.transform.DOMove(data.transform.position, 1);
        }
    }
}
