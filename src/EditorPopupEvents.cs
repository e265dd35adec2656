/// <summary>
/// Event ids for opening the editor's save and load pop-ups, and closing them.
/// </summary>
public enum EditorPopupEvents { 
	ShowSavePopup,
	ShowLoadPopup,
	PopupClose,
}
