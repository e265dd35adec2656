/*
 * Creates an AdService for this object in Awake, which starts loading interstitial and rewarded
 * ads; both button handlers have empty bodies.
 */
using UnityEngine;
using UnityEngine.UI;
using NordeTia;

public class TestScript : MonoBehaviour {

    public Button BtnShowRewardedVideo;
    public Button BtnShowInterstitialVideo;
    public Text TxtStatus;

    private AdService mAdService;

    private void Awake()
    {
        mAdService = new AdService(this.gameObject);
    }

    public void ShowRewardedVideo()
    {
    }

    public void ShowInterstitialVideo()
    {
    }
}
