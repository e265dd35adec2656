/*
 * Toggles the help panel by calling the view whenever ShowHelp is dispatched.
 */
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;

public class HelpMenuMediator : EventMediator<HelpMenuView>
{
    public HelpMenuMediator()
    {
    }

    public override void OnRegister()
    {
        dispatcher.AddListener(EditorEvents.ShowHelp, OnShowHelp);
    }

    private void OnShowHelp(IEvent payload)
    {
        view.ShowHelp();
    }
}
