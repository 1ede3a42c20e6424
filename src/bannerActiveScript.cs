using UnityEngine;

public class bannerActiveScript : MonoBehaviour {

	// Use this for initialization
	void Start () {

		// Request first, then show, each time this object starts.
		AdsPlugin.Instance.requestBannerAd ();
		AdsPlugin.Instance.showBannerAd ();

	}
	
	// Update is called once per frame
	void Update () {

	}
}
