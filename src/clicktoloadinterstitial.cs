/*
 * Start subscribes a toast callback to the interstitial's opened event, but only if an instance
 * exists then; clicking shows the interstitial at once.
 */
using UnityEngine;

public class clicktoloadinterstitial : MonoBehaviour {

	// Use this for initialization
	void Start () {
		AdmobMIRETRA_Interstitial instance = AdmobMIRETRA_Interstitial._get();
		if(instance != null) {
			instance.OnAdOpened += callThisMethodWhenAdOpened;
		}
	}
	
	void OnMouseDown()
	{
		AdmobMIRETRA_Interstitial._showInterstitialImmediately();
	}

	void callThisMethodWhenAdOpened()
	{
		Toast.showText("this text show when AdOpened", Toast.LENGTH_LONG );
	}
}
