/*
 * The level editor's state that outlives a scene change: the name of the level being edited
 * (LevelInfo), whether a level load was asked for in the editor (isSendFromEditor, which lets the
 * level data manager report LevelLoaded), and the test-play choices (isCarSelected,
 * isInfiniteTimeSelected) set before the test-play scene opens.
 */
public static class LevelEditorSettings
{
    public static string LevelInfo;
    public static bool isSendFromEditor;
    public static bool isCarSelected;
    public static bool isInfiniteTimeSelected;
}
