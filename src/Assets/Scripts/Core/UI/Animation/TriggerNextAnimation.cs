/*
 * Asks this object and its parents to run NextAnimation, doing nothing if none defines it.
 */
using UnityEngine;

namespace Assets.Scripts.Core.UI.Animation
{
    public class TriggerNextAnimation : MonoBehaviour
    {
        public void PlayNext()
        {
            SendMessageUpwards("NextAnimation", SendMessageOptions.DontRequireReceiver);
        }
    }
}
