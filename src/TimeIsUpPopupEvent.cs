/// <summary>
/// Choices on the time-is-up pop-up, plus starting its timer.
/// </summary>
public enum TimeIsUpPopupEvent {Pay,Watch,Retry,Close,StartTimer}
