/*
 * Prepares and shows the purchase panel for a test scene. It requests the loading screen, loads
 * vehicle data, and fills the shared screen model with a title, a localized description, a button
 * label and two logging callbacks. It then requests the purchase panel.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using SmartLocalization;
using UnityEngine;
using strange.extensions.command.impl;

namespace Assets.Tests.Screen.Purchase.Scripts.Controller
{
    public class InitPurchaseScreenTestCommand : EventCommand
    {
        [Inject]
        public IScreenModel screenModel { get; set; }

        [Inject]
        public IVehicleModel vehicleModel { get; set; }

        public override void Execute()
        {
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.LoadingScreen);

            // CurrentVehicle is dereferenced next, so loading "CarData" must leave a current
            // vehicle set or a NullReferenceException follows.
            vehicleModel.LoadData("CarData");
            screenModel.Title = vehicleModel.CurrentVehicle.Name.ToUpper();
            screenModel.Description = LanguageManager.Instance.GetTextValue("Sure");
            screenModel.ButtonLabel = "1000";
            // Both callbacks only write to the Unity log, so confirming or cancelling changes no
            // game state here.
            screenModel.OnConfirm = delegate { Debug.Log("Buy."); };
            screenModel.OnCancel = delegate { Debug.Log("Cancel."); };

            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.PurchasePanel);
        }
    }
}
