/*
 * Camera types Free and Map; _SIZE comes last, so its value, 2, equals the number of types before
 * it.
 */
namespace Assets.Scripts.View.Garage
{
    public enum LevelEditorCameraType
    {
        Free,
        Map,
        _SIZE
    }
}
