/*
 * The test-play screen's controls (LevelTestContext): its Exit button takes the player from test play
 * back to the level editor.
 */
public class LevelTestUIView : strange.extensions.mediation.impl.EventView
{
    public void OnExitClick()
    {
        dispatcher.Dispatch(TestLevelEvents.ExitToEditor);
    }
}
