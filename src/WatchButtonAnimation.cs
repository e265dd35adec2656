/*
 * Pulses the object once on start. After 0.1 seconds it scales to 1.2 and back to 1 twice, at 0.15
 * seconds per step, for 0.7 seconds in all.
 */
using UnityEngine;
using DG.Tweening;

public class WatchButtonAnimation : MonoBehaviour
{
    void Start()
    {
        DOTween.Sequence()
            .AppendInterval(0.1f)
            .Append(transform.DOScale(1.2f, 0.15f))
            .Append(transform.DOScale(1f, 0.15f))
            .Append(transform.DOScale(1.2f, 0.15f))
            .Append(transform.DOScale(1f, 0.15f))
            ;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
