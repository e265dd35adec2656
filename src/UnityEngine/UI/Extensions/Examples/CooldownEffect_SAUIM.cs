/*
 * Sets a SoftMaskScript's CutOff from a CooldownButton every frame, so the mask reveal follows the
 * cooldown's progress.
 */
using UnityEngine;

namespace UnityEngine.UI.Extensions.Examples
{
    [RequireComponent(typeof(SoftMaskScript))]
    public class CooldownEffect_SAUIM : MonoBehaviour {
        public CooldownButton cooldown;

        SoftMaskScript sauim;

        // Use this for initialization
        void Start () {
            if (cooldown == null)
            {
                Debug.LogError("Missing Cooldown Button assignment");
            }
            sauim = GetComponent<SoftMaskScript>();
        }

        // Update is called once per frame
        void Update () {
            // Mathf.Lerp clamps its third argument to 0..1, so CutOff equals the elapsed fraction:
            // 2 of 4 gives 0.5, and any overrun stays at 1.
            sauim.CutOff = Mathf.Lerp(0, 1f, cooldown.CooldownTimeElapsed / cooldown.CooldownTimeout);
        }
    }
}
