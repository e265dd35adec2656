/*
 * Shared by the ad-network stand-ins (Google Mobile Ads, Unity Ads): the moments of
 * real time an ad takes to load, to play and for the user to close or skip it, and the order in which
 * a shown ad reports back.
 */
using System;
using UnityEngine;

namespace StandIns.Ads
{
    internal static class AdMoments
    {
        internal const float LoadSeconds = 1f;
        internal const float PlaySeconds = 3f;
        internal const float CloseSeconds = 0.5f;

        /// <summary>A moment after the request: failed when no ad is to be had then, else loaded.</summary>
        internal static void Load(Func<bool> noFill, Action failed, Action loaded)
        {
            Engine.AfterRealtime(LoadSeconds, () =>
            {
                if (noFill())
                {
                    failed();
                    return;
                }
                loaded();
            });
        }

        /// <summary>
        /// A shown ad opens at once. Watched, it plays to the end, then a rewarded video rewards and the
        /// user closes it a moment later (an interstitial closes at its end); closed early, it closes
        /// after a moment and rewards nothing.
        /// </summary>
        internal static void Show(bool watched, Action opening, Action closed, Action rewarded = null)
        {
            Engine.AfterRealtime(0f, opening);
            if (watched && rewarded != null)
            {
                Engine.AfterRealtime(PlaySeconds, rewarded);
                Engine.AfterRealtime(PlaySeconds + CloseSeconds, closed);
                return;
            }
            Engine.AfterRealtime(watched ? PlaySeconds : CloseSeconds, closed);
        }
    }
}
