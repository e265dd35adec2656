/*
 * Hides Root a set number of seconds after the player touches this object, by collision or
 * trigger.
 */
using UnityEngine;

public class ObjectDestroyer : MonoBehaviour
{
    public GameObject Root;
    public int Duration = 10;

    void OnCollisionEnter(Collision collision)
    {
        if (!collision.collider.CompareTag("Player")) return;
        StartCoroutine(DestroyThyself());
    }

    private void OnTriggerEnter(Collider other)
    {
        if (!other.gameObject.CompareTag("Player")) return;
        StartCoroutine(DestroyThyself());
    }
    
    private System.Collections.IEnumerator DestroyThyself() 
    {
        // Duration is in whole seconds. Each touch starts its own countdown, and the first to end
        // hides Root.
        yield return new WaitForSeconds(Duration);
        Root.SetActive(false);
    }
}
