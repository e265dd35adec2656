/// <summary>
/// Event ids the road level editor passes between its parts: piece creation and changes, save and
/// load in plain or GZip form, undo and redo, camera and placement modes, and level analysis tools.
/// </summary>
public enum EditorEvents { 
	PieceCreated,
	ClearLevel, 
	ShowHelp,
	PieceChanged,
	RequestSave,
	RequestSaveAsGZip,
	RequestLoad,
	CreatePieceRequest,
	ShowSavePopup,
	ShowLoadPopup,
	TestLevel,
	FilterRoads,
	CameraModeChanged,
	PlacementModeChanged,
	DisableInputRequest,
	EnableInputRequest,
	RandomBeautify,
	RandomCoins,
	AnalyzeLevels,
	LevelLoaded,

	ResponseLevelNames,
	RequestLevelNames,
	RequestLoadFromPath,
	AddRandomCoinsToAll,
	ChangePlacementModeRequest,

	RequestSaveEditorSettings,
	SaveForUndo,
	Undo,
	Redo,
	LoadLevelShortcut,
	SaveLevelShortcut,
	AlignRoads,

	ReorganizeRoads,
	DetermineDifficulty,
	SetPlacementMode,
	IsCameraInputDisabled,
	UpdateCoinCountText,
	ToggleHeatmap,
}
