/*
 * On Start, spawns one eagle prefab as a child at this point's origin, by chance.
 */
using UnityEngine;

public class EaglePointController : MonoBehaviour
{
    public GameObject eaglePrefab;
    int chancePercent = 20;

    // Start is called before the first frame update
    void Start()
    {
        // Range(0,100) yields 0 to 99, so the values 0 to 20 pass: 21 of 100 outcomes.
        if (UnityEngine.Random.Range(0,100) <= chancePercent)
        {
            var eagle = Instantiate(eaglePrefab, transform);
            eagle.transform.localPosition = Vector3.zero;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
