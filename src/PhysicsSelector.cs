/*
 * Switches the player vehicle between physics presets and shows or hides a set of UI groups. The
 * vehicle root is the grandparent of the object tagged Player. Start toggles the UI once, which
 * hides it from its initial shown state, and then applies preset 2.
 */
using EVP;
using UnityEngine;

public class PhysicsSelector : MonoBehaviour
{
    [Header("UI Groups")]
    public GameObject[] UIGroups;
    
    bool isHidden = false;
    int currentPhysIndex = 2;

    GameObject mVehicle;
    VehicleController mController;

    void Start()
    {
        mVehicle = GameObject.FindGameObjectWithTag("Player").transform.parent.parent.gameObject;
        mController = mVehicle.GetComponent<VehicleController>();
        ShowHide();
        ChangePhysics(currentPhysIndex);
    }

    public void ChangePhysics(int Index)
    {
        
        // Presets 0 to 2 set centre of mass and anti-roll. Preset 0 uses the CheckpointCollider
        // object's transform as the centre of mass. Presets 1 and 2 differ only in anti-roll, 0.5
        // and 1. Any other value changes nothing but still restarts the vehicle.
        switch (Index)
        {
            case 0:
                mController.centerOfMassMode = VehicleController.CenterOfMassMode.Transform;
                mController.centerOfMassTransform = GameObject.Find("CheckpointCollider").transform;
                mController.antiRoll = .1f;
                break;
            case 1:
                mController.centerOfMassMode = VehicleController.CenterOfMassMode.Parametric;
                mController.centerOfMassPosition = .5f;
                mController.centerOfMassHeightOffset = -.5f;
                mController.antiRoll = .5f;
                break;
            case 2:
                mController.centerOfMassMode = VehicleController.CenterOfMassMode.Parametric;
                mController.centerOfMassPosition = .5f;
                mController.centerOfMassHeightOffset = -.5f;
                mController.antiRoll = 1;
                break;
            case 3:
                break;
            case 4:
                break;
            default:
                break;
        }
        // Deactivating and then reactivating the vehicle makes its components run OnDisable and
        // OnEnable again.
        mVehicle.SetActive(false);
        mVehicle.SetActive(true);
    }

    public void ShowHide()
    {
        if (isHidden) {
            isHidden = false;
            foreach (var group  in UIGroups) {
                group.SetActive(true);
            }
        }
        else {
            isHidden = true;
            foreach (var group in UIGroups){
                group.SetActive(false);
            }
        }
    }
}
