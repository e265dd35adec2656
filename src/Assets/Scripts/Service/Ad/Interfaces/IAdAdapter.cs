/*
 * Contract for one ad source: Init receives the IAdServiceInternal and a duration; the source also
 * has Load and Show calls, loaded and timing state, a count and a zone id.
 */
namespace Assets.Scripts.Service.Ad.Interfaces
{
	public interface IAdAdapter
	{
		void Init(IAdServiceInternal adservice, int duration);
		void Load();
		bool Show(bool time);
		bool IsLoaded { get; }
		bool IsTimeUp { get; }
		int Duration { get;  }
		int RemainingTime { get; }
		int Count { get; set; }
		string ZoneId { get; set; }
	}
}
