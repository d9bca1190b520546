using Heyzap;
using UnityEngine;

public class TestBanners : MonoBehaviour {
  // Use this for initialization
  void Start () {
		// Starts Heyzap directly without TGHeyZap.Setup and opens the mediation test suite.
		HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
    HeyzapAds.ShowMediationTestSuite();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
