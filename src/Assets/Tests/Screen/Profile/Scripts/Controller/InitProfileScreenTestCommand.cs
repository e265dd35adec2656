/*
 * Shows the loading screen, writes fixed profile values into the back end and player model, then
 * requests the profile screen. The values are set through as casts to TestBackEndService and
 * PlayerModel, so the context must bind those classes. With any other binding a cast yields null
 * and the assignment throws NullReferenceException.
 */
using Assets.Scripts.Core.Testing;
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using Assets.Scripts.Service.BackEnd;
using Assets.Scripts.Service.Social;
using strange.extensions.command.impl;

namespace Assets.Tests.Screen.Profile.Scripts.Controller
{
    public class InitProfileScreenTestCommand : EventCommand
    {
        [Inject]
        public IPlayerModel playerModel { get; set; }

        [Inject]
        public IBackEndService backEndService { get; set; }

        [Inject]
        public ISocialService socialService { get; set; }

        public override void Execute()
        {
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.LoadingScreen);
            (backEndService as TestBackEndService).Username = "TestDriverXX";
            (playerModel as PlayerModel).Level = 150;
            (playerModel as PlayerModel).AveragePoint = 160;
            (playerModel as PlayerModel).TotalGainedCoin = 4320;
            (playerModel as PlayerModel).TotalGainedDiamond = 56;
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.ProfileScreen);
        }
    }
}
