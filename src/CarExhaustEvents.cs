/// <summary>
/// Event ids for starting, stopping or instantly ending the exhaust animation.
/// </summary>
public enum CarExhaustEvents {
	RequestPlayExhaustAnim, RequestStopExhaustAnim, RequestImmediateExit
}
