namespace AudienceNetwork
{
    // Summary:
    //     Specifies the size of a banner ad.
    public enum AdSize
    {
        // Summary:
        //     Specifies a banner ad of size 320x50 that does not support auto-refresh.
        BANNER_HEIGHT_50 = 0,
        //
        // Summary:
        //     Specifies a banner ad of size 320x90 that does not support auto-refresh.
        BANNER_HEIGHT_90 = 1,
        //
        // Summary:
        //     Specifies a rectangle ad of size 300x250 that does not support auto-refresh.
        RECTANGLE_HEIGHT_250 = 2
    }
}
