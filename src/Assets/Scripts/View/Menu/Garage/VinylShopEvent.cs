/*
 * Vinyl shop events: preview start and end, buying, sound, and category selection.
 */
namespace Assets.Scripts.View.Menu.Garage
{
    public enum VinylShopEvent
    {
        PreviewVinyl,
        Buy,
        PlaySound,
        EndPreviewVinyl,
        OnCategorySelect
    }
}
