/*
 * Drop plays the cap animation, then after 0.3 seconds repositions the one DropTemplate object and
 * releases it to physics.
 */
using System.Collections;
using UnityEngine;

namespace Assets.Scripts.Behaviour
{
    public class Balloon : MonoBehaviour
    {
        public GameObject DropTemplate;
        public Animation Cap;

        public void Drop()
        {
            Cap.Play();
            StartCoroutine(CreateDrop());
        }
        IEnumerator CreateDrop()
        {
            yield return new WaitForSeconds(0.3f);

            DropTemplate.transform.position = transform.position;

            // Translate works in local space here, so the offset follows the template's rotation
            // before that rotation is reset below.
            DropTemplate.transform.Translate(0, 2, 0);
            DropTemplate.transform.eulerAngles = new Vector3(-90, 0, 0);
            DropTemplate.GetComponent<Rigidbody>().isKinematic = false;
            DropTemplate.SetActive(true);
        }
    }
}
