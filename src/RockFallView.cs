/*
 * Drops a set of rocks when the player enters. Each rock's Rigidbody becomes dynamic after its own
 * small random delay. After 15 seconds, every rock that still exists is hidden.
 */
using UnityEngine;
using Assets.Scripts.Model;
using JetBrains.Annotations;
using strange.extensions.mediation.impl;
using System.Collections;
using System.Collections.Generic;
using System;

public class RockFallView : EventView
{    
    public List<GameObject> rocks;
    
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            foreach (GameObject rock in rocks)
            {
                // Every listed rock must carry a Rigidbody.
                StartCoroutine(DropRock(rock.GetComponent<Rigidbody>()));

                StartCoroutine(DisableRocks(rocks));
            }
        }
    }

    IEnumerator DisableRocks(List<GameObject> rocks)
    {
        yield return new WaitForSeconds(15.0f);

        if (rocks != null)
        foreach (GameObject rock in rocks)
        {
            // Entries that were destroyed are skipped.
            if (rock != null)
            rock.SetActive(false);
        }


    }

    IEnumerator DropRock(Rigidbody rigidbody)
    {
        // Spreads the release times by up to 0.05 s.
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.0f, 0.05f));
        rigidbody.isKinematic = false;
    }
}
