/*
 * Component holding a single Texture2D icon field, with no behaviour.
 */
using UnityEngine;

namespace Assets.Scripts.Behaviour
{
    public class ApplicationIcon : MonoBehaviour
    {
        public Texture2D Icon;
    }
}
