/*
 * On click, aligns the banner left and vertically centred, passing the rule count with the array,
 * then toasts; skipped without an ad instance.
 */
using UnityEngine;

public class clickToShowRules : MonoBehaviour {

	void OnMouseDown()
	{
		AdmobMIRETRA instance = AdmobMIRETRA._get();
		if(instance != null) {
			AdmobMIRETRA.Rules[] rules = {AdmobMIRETRA.Rules.ALIGN_PARENT_LEFT, 
										AdmobMIRETRA.Rules.CENTER_VERTICAL};
			instance.setRules(rules,2);
			
			Toast.showText("You've just clicked rules", Toast.LENGTH_SHORT );
		}
	}
	
}
