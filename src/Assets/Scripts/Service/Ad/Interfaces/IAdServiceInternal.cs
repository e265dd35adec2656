/*
 * Contract passed to IAdAdapter.Init, exposing the event dispatcher, waiting for and flushing
 * callbacks, close, a time value, reward types and debug mode.
 */
using strange.extensions.dispatcher.eventdispatcher.api;

namespace Assets.Scripts.Service.Ad.Interfaces
{
	public interface IAdServiceInternal
	{
		IEventDispatcher Dispatcher { get; }
		void WaitForCallbacks();
		void Close();
		void FlushCallbacks();
		int GetTime();
		AdRewardType RequestType { get; set; }
		AdRewardType RewardType { get; set; }
		bool DebugMode { get; }
	}
}
