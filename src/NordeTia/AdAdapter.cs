/*
 * What makes an ad network's wrapper also an adapter (IAdAdapter) of
 * Assets.Scripts.Service.Ad.AdService: Init starts the network for ZoneId, Show(time) shows a loaded
 * ad, clears Count, restarts the Duration timer when asked and waits for the service's callbacks. The
 * service is set only by Init, so the IAd path (NordeTia.AdService) reports to no service.
 */
using Assets.Scripts.Service.Ad.Interfaces;
using UnityEngine;

namespace NordeTia
{
    public abstract class AdAdapter : IAdAdapter
    {
        protected IAdServiceInternal mService;
        int mLastShowTime;

        public string ZoneId { get; set; }
        public int Count { get; set; }
        public int Duration { get; private set; }

        bool IAdAdapter.IsLoaded
        {
            get { return IsLoaded(); }
        }

        // Seconds left until the next timed show may run; none before the first one.
        public int RemainingTime
        {
            get { return Mathf.Max(0, mLastShowTime + Duration - mService.GetTime()); }
        }

        public bool IsTimeUp
        {
            get { return RemainingTime == 0; }
        }

        public abstract void Initialize(string UnitID, string AppId = null, GameObject Canvas = null);
        public abstract bool IsLoaded();
        public abstract void LoadAd();
        public abstract void Show();

        public void Init(IAdServiceInternal adservice, int duration)
        {
            mService = adservice;
            Duration = duration;
            Initialize(ZoneId);
        }

        public void Load()
        {
            LoadAd();
        }

        public bool Show(bool time)
        {
            if (!IsLoaded())
            {
                return false;
            }

            Show();
            Count = 0;
            if (time)
            {
                mLastShowTime = mService.GetTime();
            }
            mService.WaitForCallbacks();
            return true;
        }
    }
}
