/// <summary>
/// Event ids for test play: leaving to the editor and creating the car.
/// </summary>
public enum TestLevelEvents { 
	ExitToEditor,
	CreateCarRequest,
	CarCreated
}
