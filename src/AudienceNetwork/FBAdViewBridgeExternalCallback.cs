using System.Runtime.InteropServices;

namespace AudienceNetwork
{
    // Summary:
    //     The callback to receive the ad event with the unique uniqueId.
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal delegate void FBAdViewBridgeExternalCallback(int uniqueId);
}
