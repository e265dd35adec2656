/*
 * Stand-in for Unity Ads (UnityEngine.Advertisements.ShowOptions): what Show is to call when the
 * ad has ended.
 */
using System;

namespace UnityEngine.Advertisements
{
    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }
}
