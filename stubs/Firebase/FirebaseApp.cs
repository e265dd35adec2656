/*
 * Stand-in for Firebase (Firebase.FirebaseApp): the check of the device's Google Play services
 * answers Available; the fix, asked only when the check fails, completes at once.
 */
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase
{
    public sealed class FirebaseApp
    {
        public static DependencyStatus CheckDependencies()
        {
            Debug.Log("[Firebase] CheckDependencies: Available");
            return DependencyStatus.Available;
        }

        public static Task FixDependenciesAsync()
        {
            Debug.Log("[Firebase] FixDependenciesAsync");
            return Task.CompletedTask;
        }
    }
}
