/*
 * Logs a level restart. It passes the current level and vehicle ids, the elapsed level time, the
 * level's collectable coin count, the collected coins, timers and rewarded coins from the last
 * result, a literal 0 and the controller type name.
 */
using Assets.Scripts.Model;
using strange.extensions.command.impl;

public class LogLevelRestartCommand : EventCommand
{
    [Inject]
    public IApplicationLogger applicationLogger { get; set; }

    [Inject]
    public IGameModel gameModel { get; set; }

    [Inject]
    public IPlayerModel playerModel { get; set; }

    [Inject]
    public ILevelModel levelModel { get; set; }

    [Inject]
    public IVehicleModel vehicleModel { get; set; }

    public override void Execute()
    {
        // Every model dereference here must be non-null when the command runs, or Execute throws
        // before anything is logged.
        applicationLogger.LevelRestart(levelModel.CurrentLevel.Id, vehicleModel.CurrentVehicle.Id, gameModel.CurrentTime,
                levelModel.CurrentLevel.CollectableCoinCount,
                gameModel.LastResult.CollectedCoin,
                gameModel.LastResult.CollectedTimer,
                gameModel.LastResult.RewardedCoin,
                0,
                playerModel.Settings.ControllerType.ToString());
    }
}
