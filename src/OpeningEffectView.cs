/*
 * Waits the configured number of seconds after Start, then slides the object to world x = -1000
 * over 0.3 s with DOTween. It deactivates the object when the move ends.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class OpeningEffectView : MonoBehaviour
{

    public float time = 2f;

    public OpeningEffectView()
    {
    }

    private void Start()
    {
        StartCoroutine(CreateEffect());
    }

    IEnumerator CreateEffect()
    {
        yield return new WaitForSeconds(time);
        transform.DOMoveX(-1000, .3f).OnComplete(() => gameObject.SetActive(false));
    }

    private void Update()
    {

    }
}
