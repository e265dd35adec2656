namespace Assets.Scripts.View.Game.Control
{
    public enum BrakePedalEvent
    {
        Pressed,    // Fired when the pedal is pressed
        Released    // Fired when the pedal is released
    }
}
