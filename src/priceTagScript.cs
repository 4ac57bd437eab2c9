using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// price tag script. This class is assigned to a gameobject and determines the behaviour of the gameobject and its 
/// children.
/// </summary>
public class priceTagScript : MonoBehaviour {
	private float unitScale;		//Unit scale to allow movement to be uniform across all screen resolutions
	public bool owned;				//This boolean determines if th eitem has been purchased or not
	public bool up;					//This boolean determines if an improved item has been purchased

	int moveCounter;					//counter to control sprite movement distance and direction
	

	/// <summary>
	/// This method sets the initial variables for the script.
	/// </summary>
	void Start () {
		moveCounter = 0;
		// Step size is tied to screen height, so at 1000 pixels each step moves 0.2 units.
		unitScale = Screen.height * 0.0002f;
	}
	
	/// <summary>
	/// This method controls the up and down movement of the pricetag and changes the color of the pricetag once it is
	/// purchased.
	/// </summary>
	void FixedUpdate () {
		moveCounter ++;

		// One cycle is 100 fixed steps: 49 steps up, step 50 still, 49 steps down, then the
		// counter resets at 100.
		if (moveCounter < 50) {
			transform.localPosition += new Vector3 (0, unitScale, 0);
		} else if (moveCounter > 50 && moveCounter < 100) {
			transform.localPosition -= new Vector3 (0, unitScale, 0);
		} else if (moveCounter == 100) {
			moveCounter = 0;
		}

		// Colour is reapplied every fixed step, so setting up later turns an owned red tag green.
		if (owned && !up) {
			transform.FindChild("Text").gameObject.GetComponent<Text>().color = Color.red;
		}else if (owned && up) {
			transform.FindChild("Text").gameObject.GetComponent<Text>().color = Color.green;
		}
	}
}
