/*
 * Component of the garage scene that the Garage view keeps a reference to (Garage.CarController),
 * for the car shown on the garage's car holder. Nothing in the game calls it; it has no behaviour.
 */
using UnityEngine;

namespace Assets.Scripts.Behaviour
{
    public class GarageCarController : MonoBehaviour
    {
    }
}
