/*
 * When the player enters, plays the animator's Fly state and hides this object five seconds later,
 * using one shared wait object.
 */
using UnityEngine;

public class EagleAnimationController : MonoBehaviour
{
    public Animator animator;
    void Start()
    {
    }

    void Update()
    {
    }

    public WaitForSeconds wait = new WaitForSeconds(5);
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            animator.Play("Fly");
            // Each player entry restarts Fly and starts another timer; the first timer to finish
            // hides the eagle.
            StartCoroutine(DestroyMe());
        }
    }

    System.Collections.IEnumerator DestroyMe()
    {
        yield return wait;
        gameObject.SetActive(false);
    }
}
