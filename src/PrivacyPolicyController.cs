/*
 * Shows a privacy policy prompt: one button opens the policy page in the browser, the other stores
 * acceptance in PlayerPrefs and closes the prompt.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrivacyPolicyController : MonoBehaviour {

	public Button PrivacyPolicyButton;
	public Button AcceptButton;

	public void OnPrivacyPolicyClick(){
		string url = "http://www.stuntgame.example/mc_stunt_privacy_policy.html";
		Application.OpenURL (url);
	}

	public void OnAcceptClick(){
		PlayerPrefs.SetInt ("PrivacyPolicy", 1);
		PlayerPrefs.Save ();
		Destroy (this.gameObject);
	}

}
