/*
 * Shows a list of objects when the player touches this one, by collision or trigger.
 */
using UnityEngine;

    public class SetActiveAfterTrigger: MonoBehaviour
    {
        public GameObject[] ObjectsToShow;
        
        void OnCollisionEnter(Collision collision)
        {
            if (!collision.collider.CompareTag("Player")) return;
            ActivateObjects();
        }

        private void OnTriggerEnter(Collider other)
        {
            if (!other.gameObject.CompareTag("Player")) return;
            ActivateObjects();
        }
        
        private void ActivateObjects() {
            
            // A null array and null entries are skipped. Repeat touches change nothing, because
            // SetActive(true) leaves an active object as it is.
            for (var i = 0; ObjectsToShow != null && i < ObjectsToShow.Length; i++)
            {
                if (ObjectsToShow[i] != null)
                {
                    ObjectsToShow[i].SetActive(true);
                }
            }
        }
    }
