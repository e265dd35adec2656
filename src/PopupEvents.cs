/// <summary>
/// Request and notification event ids for showing and closing pop-ups.
/// </summary>
public enum PopupEvents {
	ShowPopupRequest, ClosePopupRequest, PopupClosed , PopupOpened
}
