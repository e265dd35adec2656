using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using NordeTia;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Tests.Screen.Pause.Scripts.Controller
{
    public class InitPauseScreenTestCommand : EventCommand
    {
        public override void Execute()
        {
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.LoadingScreen);
            Ads.instance = new AdService(GameObject.Find("ScreenContainer"));
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.PauseScreen);
        }
    }
}
