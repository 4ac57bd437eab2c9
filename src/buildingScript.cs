/*
 * Runs one city plot that keeps replacing itself by instantiating a successor and destroying
 * itself: when its timer runs out, an empty spot becomes a random building and a building becomes
 * an empty spot. A building's price tag rises during the first half of its lifetime and falls
 * during the second, updated every 0.2 seconds. Clicking buys an affordable building or sells an
 * owned one through the shared cash object.
 */
using UnityEngine;

public class buildingScript : MonoBehaviour {

	////  player can plop down a building here

	public GameObject emptySpot, 
	fireStation, policeStation,
	factorySmallGreen, factorySmallRed, factorySmallTan, 
	factoryMediumTan, factoryMediumRed, factoryMediumGreen, 
	factoryLargeTan, factoryLargeRed, factoryLargeGreen, 
	factorySingleRed, factorySingleGreen, factorySingleTan, 
	factoryCornerRed, factoryCornerGreen, factoryCornerTan, 
	donutShop, burgerShop, church, iceCreamShop, townHallRed, townHallTan,
	shopBlue, shopGreen, shopRed;

	GameObject[] buildings;

	float changeTimer, timeThresh;

	public Canvas priceTag;
	Canvas newTag;
	int startingPrice;
	float topPriceMultiplier;
	int priceStep, currentPrice;

	float secondTimer;

	bool owned;

	public GameObject upArrow;
	
	// Use this for initialization
	void Start () {
		owned = false;
		// Integer Random.Range excludes the maximum, so prices run from 100 to 999 and the peak
		// multiplier from 2.50 to 3.99.
		startingPrice = Random.Range(100,1000);
		currentPrice = startingPrice;
		topPriceMultiplier = Random.Range(250,400)/100f;
		if(this.name != "emptySpot(Clone)") {
			newTag = (Canvas)Instantiate(priceTag);
			newTag.transform.SetParent(this.transform);
			newTag.transform.localPosition = new Vector3(0,20,0);
			newTag.transform.localEulerAngles = new Vector3(0, 45, 0);
			newTag.transform.FindChild("Text").GetComponent<UnityEngine.UI.Text>().text = "$" + currentPrice;
		}
		// Lifetime is 5.0 to 21.9 seconds; empty spots get three quarters of that, so they refill
		// sooner.
		timeThresh = Random.Range(50,220)/10f;
		if(this.name == "emptySpot(Clone)") {
			timeThresh = timeThresh * 0.75f;
		}
		// This is the rise per second that reaches the peak at half-life: with price 500,
		// multiplier 3 and lifetime 10, it is 1000/5 = 200, so each 0.2 s tick adds 40 and 25
		// ticks reach 1500.
		priceStep = (int)((topPriceMultiplier-1)*startingPrice/(timeThresh/2));
		buildings = new GameObject[] {fireStation, policeStation, 
			factorySmallGreen, factorySmallRed, factorySmallTan,
			factoryMediumTan, factoryMediumRed, factoryMediumGreen,
			factoryLargeTan, factoryLargeRed, factoryLargeGreen,
			factorySingleRed, factorySingleGreen, factorySingleTan,
			factoryCornerRed, factoryCornerGreen, factoryCornerTan,
			donutShop, burgerShop, church, iceCreamShop, townHallRed, townHallTan,
			shopBlue, shopGreen, shopRed};
	}
	
	// Update is called once per frame
	void Update () {
		changeTimer = changeTimer + Time.deltaTime;
		secondTimer = secondTimer + Time.deltaTime;
		if(changeTimer >= timeThresh) {
			changeUp();
		}

		// Empty spots have no tag, so pricing runs only for buildings.
		if((this.name != "emptySpot(Clone)") && (secondTimer >= 0.2f)) {
			if(changeTimer < 0.5f*timeThresh) {
				currentPrice = currentPrice + (int)(priceStep*0.2f);
				newTag.transform.FindChild("Text").GetComponent<UnityEngine.UI.Text>().text = "$" + currentPrice;
				newTag.GetComponent<priceTagScript>().up = true;
			} else {
				currentPrice = currentPrice - (int)(priceStep*0.2f);
				newTag.transform.FindChild("Text").GetComponent<UnityEngine.UI.Text>().text = "$" + currentPrice;
				newTag.GetComponent<priceTagScript>().up = false;
			}
			secondTimer = 0;
		}
	}

	void OnMouseDown () {
		int currentCash = GameObject.Find("cash").GetComponent<textScript>().currentCash;
		// Buying passes a negative amount and selling a positive one; a sale also replaces the
		// building with an empty spot. Empty spots have no tag and are not for sale.
		if((this.name != "emptySpot(Clone)") && !owned && (currentPrice <= currentCash)) {
			GameObject.Find("cash").GetComponent<textScript>().purchase(-currentPrice);
			owned = true;
			newTag.GetComponent<priceTagScript>().owned = true;
		} else if(owned) {
			GameObject.Find("cash").GetComponent<textScript>().purchase(currentPrice);
			owned = false;
			changeUp();
		}
	}

	void changeUp() {
		if(this.name == "emptySpot(Clone)") {
			Instantiate(buildings[Random.Range(0, buildings.Length)], this.transform.position, this.transform.rotation);
			Destroy(this.gameObject);
		} else {
			Instantiate(emptySpot, this.transform.position, this.transform.rotation);
			Destroy(this.gameObject);
		}
	}
}
