/// <summary>
/// Event ids to request, start, complete or cancel the RSG timer, or start directly.
/// </summary>
public enum TimerEvents { 
	RequestRSGTimer, RequestDirectStart, RSGTimerComplete, RSGTimerStart, CancelRSGTimer
}
