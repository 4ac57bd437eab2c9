/*
 * On click, sets both banner margins to 0.3 and toasts, but only when an ad instance exists.
 */
using UnityEngine;

public class clickToShowMargin : MonoBehaviour {

	void OnMouseDown()
	{
		AdmobMIRETRA instance = AdmobMIRETRA._get();
		if(instance != null) {
			instance.setMargins(0.3f, 0.3f);
			Toast.showText("You've just clicked margin", Toast.LENGTH_SHORT );
		}
	}
	
}
