/*
 * Starts the move state at a random point, so hammers don't swing in step.
 */
using UnityEngine;

public class HammerController : MonoBehaviour
{
    public Animator animator;
    
    void Start()
    {
        animator.Play("move", -1, Random.Range(.1f,1f));   
    }

    void Update()
    {
        
    }
}
