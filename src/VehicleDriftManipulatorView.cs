/*
 * Runs every frame once the vehicle model holds a vehicle. It lazily caches the vehicle's
 * controller and the main camera's controller, then drives the reverse camera, the exhaust and
 * force curve, and, only while the game state is Playing, the post-process effects and camera
 * height. Staying in reverse mode for 1.5 s turns reverseCamera on. Throttle while in reverse, or
 * a non-negative speed, turns it off after 0.8 s. exhaustRequested makes the exhaust events fire
 * only when the state changes.
 */
using System.Collections;
using Assets.Scripts.Behaviour;
using Assets.Scripts.Config;
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using EVP;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

public class VehicleDriftManipulatorView : EventView
{
    [Inject]
    public IVehicleModel vehicleModel { get; set; }

    [Inject]
    public IPlayerModel playerModel { get; set; }

    [Inject]
    public IGameModel gameModel { get; set; }

	public AudioSource skidAudioSource;
	public float cameraHeigthLimit = 3.85f;

	private bool exhaustRequested;
	private bool reverseCamera;
	private VehicleCameraController cameraController;
	private VehicleController controller;
	private Coroutine reverseCoroutine;
	private bool waitForSkid;

	private PostProcessEffects postProcessEffects;

	public void DisableSkid()
	{
	}

	public void EnableSkid()
	{
	}

	void Update ()
	{
		if (vehicleModel != null && vehicleModel.Vehicle != null) {
			if (controller == null) {
				controller = vehicleModel.Vehicle.GetComponent<VehicleController> ();
			}

			if (Camera.main && cameraController == null) {
				cameraController = Camera.main.GetComponent<VehicleCameraController> ();
			}

			// A new WaitForReverse starts on every frame that reverseMode is true, so several can
			// be pending. Each one sets reverseCamera and cancels any pending disable timer when
			// it ends.
			if (controller.reverseMode) {
				StartCoroutine (WaitForReverse ());
			}

			// Reversing at speed -3 with no throttle starts no timer, while any speed of 0 or more
			// starts the 0.8 s disable timer.
			if ((reverseCamera && controller.throttleInput > 0) || controller.speed >= 0) {
				// The null check allows only one disable timer at a time.
				if (reverseCoroutine == null) {
					reverseCoroutine = StartCoroutine (DisableReverseCamera ());
				}
			}

			if (reverseCamera) {
				// The user's reverse-camera setting decides whether the model switches to the
				// reverse view. Damping jumps to 6 only when that setting is on.
				vehicleModel.SetReverseCamera (playerModel.Settings.IsReverseCameraOn);

				if (cameraController && playerModel.Settings.IsReverseCameraOn) {
					cameraController.smoothFollow.rotationDamping = 6f;
				}
			} else {
				vehicleModel.SetReverseCamera (false);

				if (cameraController) {
					// Each frame, damping closes a deltaTime fraction of its gap to 6. For
					// example, at 2 with deltaTime 0.02 it becomes 2.08.
					cameraController.smoothFollow.rotationDamping = Mathf.Lerp (cameraController.smoothFollow.rotationDamping, 6f, Time.deltaTime);
				}
			}

			// Applies when speed is above NosEffectSpeed, throttle is above half and no brake is
			// pressed.
			if (controller.speed > GameConfig.NosEffectSpeed && controller.throttleInput > 0.5f && controller.brakeInput <= 0) {
				if (!exhaustRequested) {
					dispatcher.Dispatch (CarExhaustEvents.RequestPlayExhaustAnim);
				}

				exhaustRequested = true;
				// The force curve shape is 0.3 while the exhaust is active and 0.25 otherwise.
				controller.forceCurveShape = 0.3f;
			} else {
				if (exhaustRequested) {
					dispatcher.Dispatch (CarExhaustEvents.RequestStopExhaustAnim);
				}

				controller.forceCurveShape = 0.25f;
				exhaustRequested = false;
			}

			// Everything below runs only while the game state is Playing.
			if (gameModel.State != GameState.Playing) return;

			if (postProcessEffects == null)
			{
				postProcessEffects = Camera.main.GetComponent<PostProcessEffects>();
			}

			if (Camera.main != null && cameraController != null && postProcessEffects != null) {

				// Done once: reading Renderer.material creates a per-renderer instance, and this
				// indexing expects at least four wheels.
				if (postProcessEffects.wheelMaterial1 == null)
				{
					postProcessEffects.wheelMaterial1 = controller.wheels[0].wheelTransform.GetComponent<Renderer>().material;
					postProcessEffects.wheelMaterial2 = controller.wheels[1].wheelTransform.GetComponent<Renderer>().material;
					postProcessEffects.wheelMaterial3 = controller.wheels[2].wheelTransform.GetComponent<Renderer>().material;
					postProcessEffects.wheelMaterial4 = controller.wheels[3].wheelTransform.GetComponent<Renderer>().material;
				}

				postProcessEffects.ApplyEffects(controller.speed, controller.throttleInput, controller.skidProgress);

				// eulerAngles.x ranges from 0 to 360. Values between 10 and 180 mean the nose is
				// pitched down by more than 10 degrees, and the camera then eases up toward height
				// 5 instead of 2.7.
				if (vehicleModel.Vehicle.transform.rotation.eulerAngles.x > 10
					&& vehicleModel.Vehicle.transform.rotation.eulerAngles.x < 180) 
				{
					cameraController.smoothFollow.height = Mathf.Lerp (cameraController.smoothFollow.height, 5, Time.deltaTime);
				}
				else
				{
					cameraController.smoothFollow.height = Mathf.Lerp (cameraController.smoothFollow.height, 2.7f, Time.deltaTime);
				}
			}
		}
	}

	IEnumerator WaitForReverse()
	{
		yield return new WaitForSeconds (1.5f);
		reverseCamera = true;

		// Stops a pending disable, so reverseCamera stays on after this coroutine sets it.
		if (reverseCoroutine != null) {
			StopCoroutine (reverseCoroutine);
		}
		reverseCoroutine = null;
	}

	IEnumerator DisableReverseCamera()
	{
		yield return new WaitForSeconds (0.8f);
		reverseCamera = false;
		reverseCoroutine = null;
	}

	public void OnFailed(IEvent payload)
	{
		if (Camera.main != null)
		{
			var postProcessEffects = Camera.main.GetComponent<PostProcessEffects>();
			postProcessEffects.RemoveEffects();
		}
	}
}
