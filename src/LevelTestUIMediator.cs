/*
 * Relays the test-play screen's exit request to the context, where ExitToEditorCommand is bound.
 */
using strange.extensions.mediation.impl;

public class LevelTestUIMediator : EventMediator<LevelTestUIView>
{
    public override void OnRegister()
    {
        DispatchToContext(TestLevelEvents.ExitToEditor);
    }
}
