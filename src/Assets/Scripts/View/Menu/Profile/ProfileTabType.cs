/*
 * Profile screen tabs: profile, achievements, country list and world list.
 */
namespace Assets.Scripts.View.Menu.Profile
{
    public enum ProfileTabType
    {
        Profile,
        Achievements,
        CountryList,
        WorldList
    }
}
