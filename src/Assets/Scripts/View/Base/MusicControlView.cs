/*
 * Reuses the volume slider view unchanged so the music setting can have its own mediator.
 */
namespace Assets.Scripts.View.Base
{
    public class MusicControlView : VolumeControlView
    {

    }
}
