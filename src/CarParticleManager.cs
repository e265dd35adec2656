/*
 * Runs the two rear-wheel particle systems each frame from wheel contact and vehicle speed. For
 * every grounded wheel collider, a speed above 3 starts and enables both emitters, and the
 * emission rate follows speed divided by 1.25, so speed 10 gives 8 particles per second.
 */
using UnityEngine;

public class CarParticleManager : MonoBehaviour
{
    public ParticleSystem leftRearParticle;
    public ParticleSystem rightRearParticle;
    private EVP.VehicleController vehicleController;
    public WheelCollider[] wheelColliders;

    void Start()
    {
        vehicleController = GetComponent<EVP.VehicleController>();
    }

    void Update()
    {
        for (int i = 0; i < wheelColliders.Length; i++)
        {
            if (wheelColliders[i].isGrounded == true)
            {
                if (vehicleController.speed > 3)
                {
                    if (!leftRearParticle.isPlaying)
                    {
                        leftRearParticle.Play();
                    }

                    if (!rightRearParticle.isPlaying)
                    {
                        rightRearParticle.Play();
                    }

                    rightRearParticle.enableEmission = true;
                    leftRearParticle.enableEmission = true;
                }

                ParticleSystem.EmissionModule em = leftRearParticle.emission;
                em.rateOverTime = vehicleController.speed / 1.25f;

                ParticleSystem.EmissionModule em1 = rightRearParticle.emission;
                em1.rateOverTime = vehicleController.speed / 1.25f;
            }
            else if (i == 0)
            {
                rightRearParticle.enableEmission = false;
            }
            else
            {
                leftRearParticle.enableEmission = false;
            }
        }
    }
}
