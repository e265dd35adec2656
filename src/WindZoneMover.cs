/*
 * Moves the object up and down every frame while keeping x and z. Height is 200 plus 80 times the
 * sine of a phase that falls by 1.2 per second, so it swings between 120 and 280 about every 5.2
 * seconds.
 */
using UnityEngine;

public class WindZoneMover : MonoBehaviour
{

    float phase=0;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        phase -= Time.deltaTime * 1.2f;
        var position = new Vector3(transform.position.x, 200+Mathf.Sin(phase) * 80, transform.position.z);

        transform.position = position; 
    }
}
