namespace Assets.Scripts.View.Garage
{
    public enum LevelEditorCameraType
    {
        Editor,
        Map,
        _SIZE
    }
}
