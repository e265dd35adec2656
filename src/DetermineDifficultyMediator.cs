/*
 * Shows the levels' difficulty when the editor's left menu asks for it.
 */
using strange.extensions.mediation.impl;

public class DetermineDifficultyMediator : EventMediator<DetermineDifficultyView>
{
    public override void OnRegister()
    {
        dispatcher.AddListener(EditorEvents.DetermineDifficulty, OnDetermineDifficulty);
    }

    public override void OnRemove()
    {
        dispatcher.RemoveListener(EditorEvents.DetermineDifficulty, OnDetermineDifficulty);
    }

    private void OnDetermineDifficulty()
    {
        view.DetermineDifficulty();
    }
}
