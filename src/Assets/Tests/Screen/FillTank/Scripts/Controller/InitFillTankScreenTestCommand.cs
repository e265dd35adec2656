/*
 * Prepares the shared screen model for the fill-tank panel test, then shows that panel. It first
 * asks for the loading screen, then sets a random button label and two callbacks that only log,
 * and finally asks for the fill-tank panel.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Vo;
using UnityEngine;
using strange.extensions.command.impl;


namespace Assets.Tests.Screen.FillTank.Scripts.Controller
{
    public class InitFillTankScreenTestCommand : EventCommand
    {
        [Inject]
        public IScreenModel screenModel { get; set; }

        public override void Execute()
        {
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.LoadingScreen);

            // Random.Range with int bounds excludes the upper bound, so the label is a number from
            // 10 to 149.
            screenModel.ButtonLabel = Random.Range(10, 150).ToString();
            // Both callbacks only write to the console, so confirming or cancelling in this test
            // changes no model state.
            screenModel.OnConfirm = OnConfirm;
            screenModel.OnCancel = OnCancel;

            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.FillTankPanel);
        }

        private void OnCancel()
        {
            Debug.Log("return to garage if level start");
        }

        private void OnConfirm()
        {
            Debug.Log("buy fuel command");
        }
    }
}
