/// <summary>
/// Single event id raised when a fix item is collected.
/// </summary>
public enum FixItemEvents { OnFixItemCollected }
