/*
 * Picks the UI canvas's world camera from what is in the scene. If a GarageCamera or RouteCamera
 * object exists, the canvas gets no world camera; otherwise it uses the Camera on LevelCamera.
 */
using Assets.Scripts.Model;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Scripts.Controller.Base
{
    public class CheckCameraCommand : EventCommand
    {
        [Inject]
        public IScreenModel screenModel { get; set; }

        public override void Execute()
        {
            GameObject garageCamera = GameObject.Find("GarageCamera");
            if (garageCamera != null)
            {
                screenModel.Canvas.worldCamera = null;
                return;
            }
            GameObject routeCamera = GameObject.Find("RouteCamera");
            if (routeCamera != null)
            {
                screenModel.Canvas.worldCamera = null;
                return;
            }

            // Reached only when neither other camera exists. If no LevelCamera object exists
            // either, Find returns null and this line throws a NullReferenceException.
            screenModel.Canvas.worldCamera = GameObject.Find("LevelCamera").GetComponent<Camera>();
        }
    }
}
