/*
 * Callback type that reports, as a bool, whether native ad handler validation succeeded.
 */
namespace AudienceNetwork
{
    public delegate void FBNativeAdHandlerValidationCallback(bool success);
}
