namespace Assets.Scripts.View.Game.Control
{
    public enum ThrottlePedalEvent
    {
        Pressed,    // Fired when the pedal is pressed
        Released    // Fired when the pedal is released
    }
}
