/*
 * Stand-in for EVP (Edy's Vehicle Physics): the ground material manager component that a level
 * refers to (LevelView.gmm). The game reads nothing from it.
 */
using UnityEngine;

namespace EVP
{
    public class GroundMaterialManager : MonoBehaviour
    {
    }
}
