namespace AudienceNetwork
{
    /// <summary>
    /// Additional settings to pass to Audience Network.
    /// </summary>
    internal interface IAdSettingsBridge
    {
        // Summary:
        //     Register deviceID to use test mode.
        void addTestDevice(string deviceID);
        //
        // Summary:
        //     Unity SDK only. Call this method with your server url prefix to run internal
        //     tests
        void setUrlPrefix(string urlPrefix);
    }
}
