/*
 * Handles a finished rewarded ad by comparing the reward type that was requested with the type the
 * ad service says was earned. A coin request that earned coins credits the player, plays a sound,
 * opens the reward panel and saves. Checkpoint and extra-time requests become watched or skipped
 * result events for other listeners. Every path ends by hiding the loader and flushing the ad
 * service's callbacks.
 */
using Assets.Scripts.Config;
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using Assets.Scripts.Service.Ad.Interfaces;
using strange.extensions.command.impl;

namespace Assets.Scripts.Controller.Ad
{
    public class AdClosedCommand : EventCommand
    {
        [Inject]
        public IPlayerModel playerModel { get; set; }

        [Inject]
        public IGameModel gameModel { get; set; }

        [Inject]
        public IScreenModel screenModel { get; set; }

        [Inject]
        public IAdService adService { get; set; }
        public override void Execute()
        {
            // RequestType is what the ad was shown for and RewardType is what it paid out. A coin
            // request whose reward type is not Coin skips straight to the shared cleanup at the
            // end.
            if (adService.RequestType == AdRewardType.Coin)
            {
                if (adService.RewardType == AdRewardType.Coin)
                {
                    playerModel.CashIn(GameConfig.garageWatchAdCoinPrize);
                    dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.CashIn);
                    screenModel.ClearCallbacks();
                    screenModel.Description = GameConfig.garageWatchAdCoinPrize.ToString();
                    // Callbacks were just cleared. So when the screen model is flagged to load a
                    // level, confirming the reward panel dispatches LoadLevel; otherwise the panel
                    // has no confirm action.
                    if (screenModel.LoadLevel)
                    {
                        screenModel.OnConfirm = () =>
                        {
                            dispatcher.Dispatch(GameEvent.LoadLevel);
                        };
                    }
                    dispatcher.Dispatch(ScreenEvent.OpenPanel, GameElement.RewardPanel);
                    dispatcher.Dispatch(GameEvent.SaveGame);
                }
            }
            else if (adService.RequestType == AdRewardType.CheckPoint)
            {
                if (adService.RewardType == AdRewardType.CheckPoint)
                {
                    dispatcher.Dispatch(AdResultEvent.CheckPointWatched);
                }
                else
                {
                    dispatcher.Dispatch(AdResultEvent.CheckPointSkipped);
                }
            }
            else if (adService.RequestType == AdRewardType.ExtraTime)
            {
                if (adService.RewardType == AdRewardType.ExtraTime)
                {
                    dispatcher.Dispatch(AdResultEvent.ExtraTimeWatched);
                }
                else
                {
                    dispatcher.Dispatch(AdResultEvent.ExtraTimeSkipped);
                }
            }


            // Runs for every request type, including one that matches none of the branches above.
            dispatcher.Dispatch(ScreenEvent.HideLoader);
            adService.FlushCallbacks();
        }
    }
}
