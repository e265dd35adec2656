/*
 * Stand-in for the AssetBundleManager helper (AssetBundles.Utility): an asset bundle is the folder
 * streamingAssetsPath/<platform>/<name> (bundle names are lower case, as Unity's are).
 */
using System.IO;
using UnityEngine;

namespace AssetBundles
{
    public static class Utility
    {
        public static string GetPlatformName()
        {
            switch (Application.platform)
            {
                case RuntimePlatform.IPhonePlayer:
                    return "iOS";
                case RuntimePlatform.Android:
                    return "Android";
                case RuntimePlatform.WindowsPlayer:
                case RuntimePlatform.WindowsEditor:
                    return "Windows";
                case RuntimePlatform.OSXPlayer:
                case RuntimePlatform.OSXEditor:
                    return "OSX";
                default:
                    return "Linux";
            }
        }

        public static string GetAssetBundlePath(string name)
        {
            return Path.Combine(Application.streamingAssetsPath, GetPlatformName(), name.ToLowerInvariant());
        }
    }
}
