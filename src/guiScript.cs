using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// gui script.
/// This class controls all gui element displays and animations. It also controls when ads are displayed.
/// </summary>
public class guiScript : MonoBehaviour {
	
	public bool displayStartGui;			//boolean to declar if the start menu buttons are displayed
	public bool displayFinishGui;			//boolean to declar if the finished gui elements are displayed
	public Texture lockTexture;				//texture for locked levels
	Text wonText;							//Text element for displaying winning message
	float pauseTimer;						//counts the pause between completeing a level and loading the next one. 
											//The pause allows for the completion sound to play before restarting the 
											//level. This pause also allows for locals highestLevel refresh
	float adTimer;							//counts the time between interstitial ad displays.
	public GUISkin guiSkin;					//skin used for the gui buttons


	/// <summary>
	/// This method sets the starting variables.
	/// </summary>
	void Start () {
		show ();
		pauseTimer = 0;
		displayStartGui = true;
		displayFinishGui = false;
		wonText = GameObject.Find ("won").GetComponent<Text>();
	}
	
	/// <summary>
	///This method disqlays the interstitial ad occasionally and resets the level once it has won.
	/// </summary>
	void Update () {
		if (displayFinishGui) {
			pauseTimer+= Time.deltaTime;
		}
		adTimer += Time.deltaTime;
		// An interstitial is requested every 180 seconds of unscaled-by-menu game time, after the
		// one shown at start.
		if (adTimer >= 180) {
			show ();
			adTimer = 0;
		}
		// pauseTimer only grows after a win, so a click reloads scene 0 no sooner than one second
		// after winning.
		if (pauseTimer >= 1 && Input.GetMouseButtonDown (0)) {
			Application.LoadLevel(0);
		}
	}

	/// <summary>
	/// This function controls the display of gui elements that are not text or images, such as buttons.
	/// </summary>
	void OnGUI() {

		GUI.skin = guiSkin;
		if (displayStartGui == true) {
			// Time is frozen while the menu shows so FixedUpdate movement waits until a level is
			// picked.
			Time.timeScale = 0;
			// The grid is 5 columns by 4 rows, so level numbers run j*5+i+1 from 1 to 20, left to
			// right then top to bottom.
			for (int i = 0; i < 5; i++) {
				for (int j = 0; j < 4; j++) {
					// A level is open when it is at most one past the saved highestLevel, so with
					// no save only level 1 is open.
					if ((j*5+i+1)<= PlayerPrefs.GetInt("highestLevel",0)+1){
						if (GUI.Button (new Rect (Screen.width*.2f*i+Screen.width*.01f, Screen.height * .2f*(j+1), Screen.width * .18f, Screen.height*.18f), "Level: "+(j*5+i+1)))
						{
							// Time must resume before setup, and levelSelected must be stored
							// before startSetup reads it.
							Time.timeScale = 1;
							PlayerPrefs.SetInt("levelSelected", (j*5+i+1));
							GameObject.Find ("cash").GetComponent<textScript>().startSetup ();
							GameObject.Find ("goal").GetComponent<textScript>().startSetup ();
							displayStartGui = false;
						}
					}
					else{
						// Locked buttons are slightly shorter and do nothing when pressed.
						if (GUI.Button (new Rect (Screen.width*.2f*i+Screen.width*.01f, Screen.height * .2f*(j+1), Screen.width * .18f, Screen.height*.15f), lockTexture))
						{
						}
					}
				}
			}
		}
		if (displayFinishGui == true) {

			wonText.text = "You Won";
		}
	}
	/// <summary>
	/// Shows an interstitial ad.
	/// </summary>
    void show() {
		AdmobVNTIS_Interstitial ad = GameObject.Find ("AdmobVNTISInterstitialObject").GetComponent( 
		                                               "AdmobVNTIS_Interstitial" 
		                                               ) as AdmobVNTIS_Interstitial;
		ad.showInterstitial ();
	}
}
