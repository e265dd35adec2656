/*
 * Connects editor and camera events to EditorCameraView, covering camera type, free-camera mode,
 * input enabling and the orbit target. Each handler casts the event payload to the type the view
 * expects and passes it on. PieceCreated moves the target at once, while FocusToTarget animates
 * it.
 */
using System;
using DG.Tweening;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Assets.Scripts.View.Garage
{
    public class EditorCameraMediator : EventMediator<EditorCameraView>
    {
        public EditorCameraMediator()
        {
        }

        public override void OnRegister()
        {
            dispatcher.AddListener(EditorEvents.PieceCreated,OnPieceCreated);
            dispatcher.AddListener(EditorEvents.CameraModeChanged,OnCameraModeChanged);
            dispatcher.AddListener(EditorEvents.IsCameraInputDisabled, OnCameraInputStateChange);
            dispatcher.AddListener(CameraEvent.FocusToTarget, OnFocusToTarget);
	        dispatcher.AddListener(CameraEvent.CameraTypeChanged, OnCameraTypeChanged);

			// These requests carry no payload, so no-argument callbacks set the input flag
			// directly.
			dispatcher.AddListener(EditorEvents.EnableInputRequest, () => { view.inputDisabled = false; });
            dispatcher.AddListener(EditorEvents.DisableInputRequest, () => { view.inputDisabled = true; });
        }

        private void OnCameraTypeChanged(IEvent payload)
        {
	        // A null event is logged instead of passed on; otherwise data is unboxed to
	        // LevelEditorCameraType, so any other data type throws InvalidCastException.
	        if (payload != null)
	        {
		        view.CameraTypeChanged((LevelEditorCameraType)payload.data);
	        }
	        else
	        {
		        Debug.LogError("[ERROR] : [EditorCameraMediator-> OnCameraChangedEvent()] Expected LevelEditorCameraType enum, got null. Payload cannot be null!");
	        }
        }

        private void OnCameraInputStateChange(IEvent payload)
        {
            // Payload data must be a bool; true makes both camera update methods return before
            // reading input.
            view.inputDisabled = (bool) payload.data;
        }

        private void OnCameraModeChanged(IEvent payload)
        {
            view.freeCamera = (bool) payload.data;
        }

        private void OnFocusToTarget(IEvent payload)
        {
            view.SetCameraTargetWithAnim((GameObject) payload.data);
        }

        private void OnPieceCreated(IEvent payload)
        {
            view.SetCameraTarget((GameObject) payload.data);
        }
    }
}
