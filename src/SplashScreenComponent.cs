/*
 * Shows the splash canvas as soon as the object wakes. A DOTween sequence then destroys this
 * GameObject after a one-second interval.
 */
using UnityEngine;
using DG.Tweening;

public class SplashScreenComponent : MonoBehaviour
{
    public Canvas splashScreenCanvas ;
    
    public Transform logo;
    public Transform background;


    private void Awake()
    {
        splashScreenCanvas.gameObject.SetActive(true);
        Sequence mySequence;
        mySequence = DOTween.Sequence();
        mySequence.AppendInterval(1).AppendCallback(()=>
        {
            Destroy(gameObject);
        });
    }

    void Start () {
  
    }

    void Update () {
  
    }
}
