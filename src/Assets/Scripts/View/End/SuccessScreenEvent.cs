/*
 * Success screen events for navigation, completion and the success and fail sounds.
 */
namespace Assets.Scripts.View.End
{
    public enum SuccessScreenEvent
    {
        Retry,
        MainMenu,
        Completed,
        PlaySoundSuccess,
        PlaySoundFail,
        Next,
    }
}
