/*
 * The root of the level editor's test-play scene ("TestLevel", opened by TestLevelCommand): creates
 * the LevelTestContext, which loads the level saved as "TestLevel" and returns to the editor.
 */
using strange.extensions.context.impl;

public class TestLevelBootstrap : ContextView
{
    private void Awake()
    {
        context = new LevelTestContext(this);
    }
}
