/// <summary>
/// Single event id raised when a Nos pickup is collected.
/// </summary>
public enum NosPickUpEvent {
	NosCollected
}
