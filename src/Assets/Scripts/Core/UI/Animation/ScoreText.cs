/*
 * A score label that counts up: Play() runs its Text from 0 to Value over a short time, each
 * number followed by PostText (e.g. "12/30"), then asks this object and its parents to run
 * NextAnimation, as TriggerNextAnimation does.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Core.UI.Animation
{
    public class ScoreText : MonoBehaviour
    {
        private const float Duration = 0.5f;

        public int Value;

        public string PostText;

        public void Play()
        {
            StartCoroutine(CountUp());
        }

        private IEnumerator CountUp()
        {
            Text label = GetComponent<Text>();
            float elapsed = 0f;
            while (elapsed < Duration)
            {
                label.text = Mathf.RoundToInt(Value * elapsed / Duration) + PostText;
                yield return null;
                elapsed += Time.deltaTime;
            }

            label.text = Value + PostText;
            SendMessageUpwards("NextAnimation", SendMessageOptions.DontRequireReceiver);
        }
    }
}
