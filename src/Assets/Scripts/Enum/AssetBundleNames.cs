/*
 * Holds lowercase string constants used as asset bundle names for items and shaders.
 */
namespace Assets.Scripts.Enum
{
    public class AssetBundleNames
    {
        public const string Items = "items";
        public const string Shaders = "shaders";
    }
}
