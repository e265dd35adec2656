/*
 * Static access point for an AdService plus a one-minute throttle; lastAdTime starts at
 * DateTime.MinValue, so the first IsAMinutePassed call returns true.
 */
using System;
using UnityEngine;

namespace NordeTia
{
    public static class Ads
    {
        public static AdService instance;   // Reklam Servisi sınıfına Ads.instance üzerinden bağlanılıyor ...
        private static DateTime lastAdTime;

        public static bool IsAMinutePassed()
        {
            if ((DateTime.Now - lastAdTime).TotalMinutes > 1)
            {
                lastAdTime = DateTime.Now;
                return true;
            }

            return false;
        }
    }
}
