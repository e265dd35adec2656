using UnityEngine;

namespace GhostCar
{
    public class GhostTriggerCheck : MonoBehaviour
    {
        private GhostCarMovement ghostCarMovement;

        // Use this for initialization
        void Start()
        {

        }

        void OnTriggerEnter(Collider other)
        {
            // stop the car
            if (other.name.Contains("Ghost"))
            {
                ghostCarMovement = other.GetComponentInParent<GhostCarMovement>();
                ghostCarMovement.isWheelTurning = false;
                ghostCarMovement.isReachedFinish = true;
            }
        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
