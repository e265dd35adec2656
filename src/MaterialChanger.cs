/*
 * A tuning helper for a scene. It swaps the road material's texture, drives the vehicle camera's
 * view settings from four sliders, restores preset values, and toggles groups of UI objects. Start
 * has to run first, because the slider and apply methods use the camera and view config it looks
 * up.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Behaviour;
using EVP;

public class MaterialChanger : MonoBehaviour
{
    // Road Props
    [Header("Road Props")]
    public Material YolMat;
    public Texture[] YolTex;

    public Material KopruMat;
    public Texture[] KopruTex;

    [Space]
    [Header("Vehicle Camera Props")]

    // UI's
    public Text DefaultDistanceLabel;
    public Slider DefaultDistanceSlider;
    public Text DefaultHeightLabel;
    public Slider DefaultHeightSlider;

    public Text NosDistanceLabel;
    public Slider NosDistanceSlider;
    public Text NosHeightLabel;
    public Slider NosHeightSlider;

    [Space]
    [Header("UI Groups")]
    public GameObject[] UIGroups;

    // private
    bool isHidden;
    GameObject mCam;
    int currentCameraIndex = 1;

    GameObject mVehicle;
    VehicleController mController;
    VehicleCameraController mCamControl;
    VehicleViewConfig mViewConfig;

    /// <summary>
    /// Change all Yol's Diffuse map to another.
    /// </summary>
    public void ChangeTexture (int Index) {
        // Index must lie within YolTex. Only YolMat is changed here, and KopruMat is left as it
        // is.
        YolMat.mainTexture = YolTex[Index];
    }

    // prepare the vehicle.
    void Start () {
        mCam = Camera.main.gameObject;
        // The vehicle root is the grandparent of the object tagged Player.
        mVehicle = GameObject.FindGameObjectWithTag ("Player").transform.parent.parent.gameObject;

        mController = mVehicle.GetComponent<EVP.VehicleController> ();
        mViewConfig = mVehicle.GetComponent<EVP.VehicleViewConfig> ();
    }

    public void SlidersUpdated () {
        // Slider values are stored at ten times scale, so a slider at 40 gives a distance of 4.0.
        mViewConfig.defaultDistance = DefaultDistanceSlider.value * 0.1f;
        mViewConfig.defaultHeight = DefaultHeightSlider.value * 0.1f;

        mViewConfig.nosDistance = NosDistanceSlider.value * 0.1f;
        mViewConfig.nosHeight = NosHeightSlider.value * 0.1f;

        // Labels show the scaled value to two decimals, for example "Default Distance (4.00)".
        DefaultDistanceLabel.text = "Default Distance (" + (DefaultDistanceSlider.value * 0.1f).ToString ("0.00") + ")";
        DefaultHeightLabel.text = "Default Height (" + (DefaultHeightSlider.value * 0.1f).ToString ("0.00") + ")";

        NosDistanceLabel.text = "Nos Distance (" + (NosDistanceSlider.value * 0.1f).ToString ("0.00") + ")";
        NosHeightLabel.text = "Nos Height (" + (NosHeightSlider.value * 0.1f).ToString ("0.00") + ")";
    }

    public void DefaultValues () {
        // After scaling, these presets give distance 4.0, height 2.7, nos distance 3.0 and nos
        // height 2.25.
        DefaultDistanceSlider.value = 40;
        DefaultHeightSlider.value = 27;

        NosDistanceSlider.value = 30;
        NosHeightSlider.value = 22.5f;

        // The config is written before the camera is toggled, so the re-enabled camera sees the
        // new values.
        SlidersUpdated ();
        ApplyChanges ();
    }

    public void ApplyChanges () {
        // Deactivating and reactivating the camera object runs OnDisable and OnEnable on its
        // components, which picks up the changed view settings.
        mCam.SetActive (false);
        mCam.SetActive (true);
    }

    /// <summary>
    /// Just a really lame UI hide button.
    /// </summary>
    public void ShowHide () {
        // Flips isHidden and sets every group in UIGroups to match.
        if (isHidden) {
            isHidden = false;
            for (int i = 0; i < UIGroups.Length; i++) {
                UIGroups[i].SetActive (true);
            }
        } else {
            isHidden = true;
            for (int i = 0; i < UIGroups.Length; i++) {
                UIGroups[i].SetActive (false);
            }
        }
    }
}
