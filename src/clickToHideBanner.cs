/*
 * Clicking this object hides the banner ad and shows a confirmation toast.
 */
using UnityEngine;

public class clickToHideBanner : MonoBehaviour {

	void OnMouseDown()
	{
		AdmobMIRETRA._hideBanner();
		Toast.showText("You've just clicked hideBanner", Toast.LENGTH_SHORT );
	}

}
