/*
 * Drives an Animator on this object or a parent. Start plays IdleClip from a random normalized
 * time between 0.1 and 1. Any collision or trigger entry, by any object, switches to CrashClip.
 */
using UnityEngine;

public class DecorationAnimator : MonoBehaviour
{

    public string IdleClip;

    public string CrashClip;

    Animator animator;
    
    void Awake()
    {
        animator = GetComponentInParent<Animator>();
    }

    void Start()
    {
        animator.Play(IdleClip, -1, Random.Range(.1f,1f));   
    }

    void OnCollisionEnter(Collision collision)
    {
        animator.Play(CrashClip);
    }

    private void OnTriggerEnter(Collider other)
    {
        animator.Play(CrashClip);
    }
}
