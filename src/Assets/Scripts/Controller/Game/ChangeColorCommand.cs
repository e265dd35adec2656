/*
 * Finds the first MeshRenderer under the current vehicle and the main texture of its first
 * material. If either is missing it logs a warning and stops. Once both are found it returns
 * without changing anything.
 */
using Assets.Scripts.Model;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Scripts.Controller.Game
{
    public class ChangeColorCommand : EventCommand
    {
        [Inject]
        public IVehicleModel vehicleModel { get; set; }

        [Inject]
        public IPlayerModel playerModel { get; set; }

        [Inject]
        public IScreenModel screenModel { get; set; }

        public override void Execute()
        {

            MeshRenderer mr = vehicleModel.Vehicle.GetComponentInChildren<MeshRenderer>();

            if (mr == null)
            {
                Debug.LogWarning("Renderer null on ChangeColorCommand!");
                return;
            }

            // The as cast gives null for a texture that is not a Texture2D, and the check below
            // treats that the same as having no texture.
            Texture2D texture = mr.materials[0].mainTexture as Texture2D;

            if (texture == null)
            {
                Debug.LogWarning("Texture null on ChangeColorCommand!");
                return;
            }
        }



    }
}
