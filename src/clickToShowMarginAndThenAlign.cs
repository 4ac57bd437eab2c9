/*
 * On click, sets banner margins to 0.1 and 0, then aligns the banner to the parent's bottom; does
 * nothing without an ad instance.
 */
using UnityEngine;

public class clickToShowMarginAndThenAlign : MonoBehaviour {
	
	void OnMouseDown()
	{
		AdmobMIRETRA instance = AdmobMIRETRA._get();
		if(instance != null) {
			instance.setMargins(0.1f, 0);
			
			AdmobMIRETRA.Rules[] rules = {AdmobMIRETRA.Rules.ALIGN_PARENT_BOTTOM};
			instance.setRules(rules,1);

			Toast.showText("You've just clicked margin&align", Toast.LENGTH_SHORT );
		}
	}
	
}
