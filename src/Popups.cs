/// <summary>
/// Ids of the game's pop-ups, paired with prefabs through PopupObjects.
/// </summary>
public enum Popups {DailyReward, Settings,Controls,VehicleDamaged,VehicleDamagedInGame,RateUsFirstStep,TimeIsUp}
