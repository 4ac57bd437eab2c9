using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// text script. This class controls the display and startup variables for In Game text elements, as well as how and 
/// when the level is over.
/// </summary>
public class textScript : MonoBehaviour {

	public int startingCash;		//Starting cash for the level
	public int goal;				//Cash goal for the level
	public int currentCash;			//Current amount of cash

	/// <summary>
	/// This method was left empty.
	/// </summary>
	void Start () {
	
	}
	
	/// <summary>
	/// This method was left empty, but can control anything cash related.
	/// </summary>
	void Update () {
	
	}
	/// <summary>
	/// This method allows the goal to be set based on the Player Prefs element "levelSelected", and determines
	/// the starting amount of cash as well.
	/// </summary>
	public void startSetup (){
		// Level 3 gives a goal of 30000 and starting cash of 2000 + 500*2 = 3000.
		goal = PlayerPrefs.GetInt ("levelSelected") * 10000;
		startingCash = 2000 + 500 * (PlayerPrefs.GetInt ("levelSelected") -1);
		currentCash = startingCash;
		setup ();
	}
	/// <summary>
	/// Displays the current cash and goal in text elements.
	/// </summary>
	void setup (){
		// The text shown depends on this object's name, so only objects named "cash" or "goal"
		// display anything.
		if (name == "cash") {
			GetComponent<Text>().text = "$" + currentCash;		
		} else if (name == "goal") {
			GetComponent<Text>().text = "Goal: $" + goal;
		}
	}
	/// <summary>
	/// Adds the given amount to the current cash. Used for purchasing items.
	/// </summary>
	/// <param name="price"> The amount of money to be added to the current cash variable. </param>
	public void purchase(int price){
		// The price is added, so a purchase must pass a value with the sign it should change cash
		// by.
		currentCash += price;
		setup ();
		checkWin ();
	}
	/// <summary>
	/// Controls the action taken once the cash goal has been reached.
	/// </summary>
	void checkWin(){
		if (currentCash >= goal) {
			// highestLevel only increases, so replaying an earlier level never lowers progress.
			if (PlayerPrefs.GetInt ("levelSelected")>PlayerPrefs.GetInt("highestLevel")){
				PlayerPrefs.SetInt("highestLevel", PlayerPrefs.GetInt ("levelSelected"));
			}

			// Reaching the goal more than once is harmless; the flag is simply set again.
			Camera.main.GetComponent<guiScript>().displayFinishGui = true;
		}
	}
}
