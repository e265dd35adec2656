/*
 * Holds the single event id used when setting graphics quality.
 */
namespace Assets.Scripts.Controller.Init
{
    public enum QualityEvents
    {
	    /// <summary>
	    ///     This event will be raised when the graphics quality should be changed.
	    /// </summary>
	    DetermineQuality
    }
}
