/*
 * Plays the gate animator's play state on the first player entry only. isActive stays true
 * afterwards, so later passes do nothing.
 */
using UnityEngine;

public class IronGateController : MonoBehaviour
{
    public Animator ironGateAnimator;

    private bool isActive;

    void Start()
    {
        ironGateAnimator.StopPlayback();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" && !isActive)
        {
            isActive = true;
           ironGateAnimator.Play("play");
        }
    }
}
