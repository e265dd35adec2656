/// <summary>
/// Event ids for navigation requested by a button click or from the camera.
/// </summary>
public enum NavigationButtonEvents {
	OnNavigationButtonClicked, OnNavigationRequestedFromCamera
}
