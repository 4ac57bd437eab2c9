/*
 * Clicking this object shows the banner ad and a confirmation toast.
 */
using UnityEngine;

public class clickToShowBanner : MonoBehaviour {
	
	void OnMouseDown()
	{
		AdmobMIRETRA._showBanner();
		Toast.showText("You've just clicked showBanner", Toast.LENGTH_SHORT );
	}
	
}
