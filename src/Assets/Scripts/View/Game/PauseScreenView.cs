/*
 * Gives each pause-screen button a public click method that dispatches the matching
 * PauseScreenEvent on the view's dispatcher, where PauseScreenMediator listens for it.
 */
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.api;
using Assets.Scripts.Event;

namespace Assets.Scripts.View.Game
{
	public class PauseScreenView : EventView
	{
		public void OnResumeClick()
		{
			dispatcher.Dispatch(PauseScreenEvent.Resume);
		}
		public void OnRetryClick()
		{
			dispatcher.Dispatch(PauseScreenEvent.Retry);
		}
		public void OnSettingsClick()
		{
			dispatcher.Dispatch(PauseScreenEvent.Settings);
		}
		public void OnExtraSettingsClick()
		{
			dispatcher.Dispatch(PauseScreenEvent.ExtraSettings);
		}
		public void OnMenuMenuClick()
		{
			dispatcher.Dispatch(PauseScreenEvent.MainMenu);
		}
	}
}
