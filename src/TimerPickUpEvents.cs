/// <summary>
/// Single event id raised when a timer pickup is taken.
/// </summary>
public enum TimerPickUpEvents {
	OnPickUp
}
