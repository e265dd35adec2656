using System.Runtime.InteropServices;

namespace AudienceNetwork
{
    // Summary:
    //     The callback to receive the ad error event with the unique uniqueId and the error msg.
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal delegate void FBInterstitialAdBridgeErrorExternalCallback(int uniqueId, string error);
}
