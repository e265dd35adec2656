/*
 * On the first trigger entry by any collider, enables the animator and keeps it animating
 * off-screen. It also turns off the collider, so it fires only once.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class SquirrelController : MonoBehaviour
{
    Animator _animator;

    private void Start()
    {
        _animator = GetComponent<Animator>();
    }

    private void OnTriggerEnter(Collider other)
    {
        _animator.enabled = true;
        _animator.cullingMode = AnimatorCullingMode.AlwaysAnimate;
        GetComponent<Collider>().enabled = false;
    }
}
