/*
 * Switches to the EditorMain scene when the command executes, replacing the current scene.
 */
using strange.extensions.command.impl;
using UnityEngine.SceneManagement;

public class ExitToEditorCommand : EventCommand
{
    public override void Execute()
    {
        SceneManager.LoadScene("EditorMain");
    }
}
