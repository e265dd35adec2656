/*
 * Paint shop events: color change, paint, sound, preview start and end, and click.
 */
namespace Assets.Scripts.View.Menu.Garage
{
    public enum PaintShopEvent
    {
        ChangeColor,
        Paint,
        PlaySound,
        EndPreviewColor,
        PreviewColor,
        ClickColor
    }
}
