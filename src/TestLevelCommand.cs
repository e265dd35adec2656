/*
 * Test-plays the level on the editor's screen: saves it as "TestLevel" and saves the editor's
 * settings, then opens the test-play scene, which loads "TestLevel" (LoadTestLevelCommand) and
 * returns to the editor through ExitToEditorCommand.
 */
using strange.extensions.command.impl;
using UnityEngine.SceneManagement;

public class TestLevelCommand : EventCommand
{
    public override void Execute()
    {
        dispatcher.Dispatch(EditorEvents.RequestSave, "TestLevel");
        dispatcher.Dispatch(EditorEvents.RequestSaveEditorSettings);
        SceneManager.LoadScene("TestLevel");
    }
}
