/*
 * Stand-in for Firebase (Firebase.DependencyStatus): the answer of FirebaseApp.CheckDependencies.
 */
namespace Firebase
{
    public enum DependencyStatus
    {
        Available,
        UnavailableOther
    }
}
