/*
 * Plays the cap's open and close animations and, while open, drops a coin every 0.2 seconds below
 * the airship. Close sets a flag that the coin coroutine checks before each drop, so at most one
 * more wait passes before the chain of coroutines ends.
 */
using System.Collections;
using UnityEngine;

namespace Assets.Scripts.Behaviour
{
    public class Zeppelin : MonoBehaviour
    {
        public GameObject CoinTemplate;
        public Animation Cap;

        private bool _closed;
        private Transform _collectibles;

        void Start()
        {
            // An active object named Collectibles must exist when this starts, since its transform
            // is read straight from the lookup.
            _collectibles = GameObject.Find("Collectibles").transform;
        }

        public void Open()
        {
            Cap.Play("ZeppelinOpen");
            StartCoroutine(DropCoin());
        }

        public void Close()
        {
            _closed = true;
            Cap.Play("ZeppelinClose");
            StopCoroutine(DropCoin());
        }

        public void End()
        {
            Destroy(gameObject);
        }

        IEnumerator DropCoin()
        {
            yield return new WaitForSeconds(.2F);
            if (!_closed)
            {
                var instance = Instantiate(CoinTemplate);
                // Parenting first makes the zero local position and the Translate work in the
                // airship's own frame (2 down, 0.7 forward); SetParent keeps world position, so
                // re-parenting to Collectibles leaves the coin in place.
                instance.transform.SetParent(transform);
                instance.transform.localPosition = Vector3.zero;
                instance.transform.Translate(0, -2, 0.7F);
                instance.transform.SetParent(_collectibles);
                // Each drop starts the next one, forming a chain that only the closed flag ends.
                StartCoroutine(DropCoin());
            }
        }
    }
}
