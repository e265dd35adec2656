/// <summary>
/// Event ids to close or update the controller selection screen.
/// </summary>
public enum SelectControllerScreenEvent {
	Close, Update
}
