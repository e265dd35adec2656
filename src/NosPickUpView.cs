/*
 * A spinning pickup that can be collected once. The first trigger contact from an object tagged
 * Player disables its box collider. After 0.1 s the pickup deactivates itself and dispatches
 * NosCollected on its own dispatcher.
 */
using System.Collections;
using UnityEngine;

public class NosPickUpView : strange.extensions.mediation.impl.EventView
{
    private bool isCollected;
    Collider trigger;

    protected override void Start()
    {
        isCollected = false;
        trigger = GetComponent<BoxCollider>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (!other.CompareTag("Player"))
            return;

        if (!isCollected)
        {
            isCollected = true;
            trigger.enabled = false;
            StartCoroutine(OnAnimationEnd());
        }
    }

    IEnumerator OnAnimationEnd()
    {
        yield return new WaitForSeconds(.1f);
        gameObject.SetActive(false);
        dispatcher.Dispatch(NosPickUpEvent.NosCollected);
    }

    private void Update()
    {
        // Spins at 150 degrees per second around world up, regardless of frame rate.
        transform.Rotate(Vector3.up, Time.deltaTime * 150, Space.World);
    }
}
