namespace AudienceNetwork
{
    // Summary:
    //     Required. Can match CUSTOM or one of system-defined positions. When using a system-defined
    //     position, the SDK will attempt to determine the size of the ad. However, if this fails, your
    //     ad may not display.
    public enum AdPosition
    {
        // Summary:
        //     Use a custom position. You must specify the width and height of this custom
        //     position.
        CUSTOM = 0,
        //
        // Summary:
        //     Center the ad at the top of the screen.
        TOP = 1,
        //
        // Summary:
        //     Center the ad at the bottom of the screen.
        BOTTOM = 2
    }
}
