/*
 * Leaves the game for the level editor: opens the editor scene "EditorMain".
 */
using strange.extensions.command.impl;
using UnityEngine.SceneManagement;

namespace Assets.Scripts.LevelEditor
{
    public class LoadLevelEditorCommand : EventCommand
    {
        public override void Execute()
        {
            SceneManager.LoadScene("EditorMain");
        }
    }
}
