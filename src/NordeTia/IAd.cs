/*
 * One ad network as AdService drives it. Initialize prepares the network for an ad unit (and an
 * app id or a canvas where the network needs one) and starts loading; IsLoaded tells whether an ad
 * is ready to show; LoadAd asks for the next ad; Show plays the loaded one; GetResult reports how
 * far the last load or show has come, as the network's events have told it.
 */
using UnityEngine;

namespace NordeTia
{
    public interface IAd
    {
        void Initialize(string UnitID, string AppId = null, GameObject Canvas = null);
        bool IsLoaded();
        void LoadAd();
        void Show();
        AdResult GetResult();
    }
}
