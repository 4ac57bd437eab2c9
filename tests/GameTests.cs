/*
 * Each test loads the example's scene and drives it through frames and clicks, reading the shown
 * texts, the PlayerPrefs and the printed lines. The engine's state is global: no parallel runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit creates a new instance for each test, so every test starts from a freshly built scene with
/// empty PlayerPrefs.
/// </summary>
public class GameTests {
	readonly StringWriter printed = new();

	public GameTests () {
		// Output is captured before the scene is built, so lines printed by Start in the first
		// frame are kept.
		Console.SetOut(printed);
		Engine.Run(Program.Build);
		Engine.Frame(0.02f);
	}

	static string Shown (string name) => GameObject.Find(name).GetComponent<Text>().text;

	static Text Tag (GameObject plot) => plot.transform.FindChild("priceTag(Clone)")?.FindChild("Text").GetComponent<Text>();

	/// <summary>
	/// A tag reading "$1500" gives 1500.
	/// </summary>
	static int Price (GameObject plot) => int.Parse(Tag(plot).text.TrimStart('$'));

	static int Cash () => int.Parse(Shown("cash").TrimStart('$'));

	// Runs frames until done holds, for at most the given seconds.
	static bool WaitFor (Func<bool> done, float seconds) {
		// The float count is truncated, so 22 s allows 1100 frames; done is checked before every
		// frame, so a condition that already holds returns true without running any frame.
		for (int frames = (int)(seconds / 0.02f); !done(); frames--) {
			if (frames == 0) {
				return false;
			}
			Engine.Frame(0.02f);
		}
		return true;
	}

	string Printed () {
		string lines = printed.ToString();
		// Clearing the buffer makes each call return only what was printed since the previous
		// call.
		printed.GetStringBuilder().Clear();
		return lines;
	}

	[Fact]
	public void MenuOpensOnlyLevelOneAndStopsTime () {
		// The opening menu draws one "Level: 1" button and 19 buttons with the locked texture, 20
		// in all.
		Assert.Equal(new[] { "Level: 1" }.Concat(Enumerable.Repeat("locked", 19)), Engine.buttons);
		string price = Tag(Program.Plots()[0]).text;
		// The price stays the same across 150 frames while the menu is open.
		Program.Wait(3);
		Assert.Equal(price, Tag(Program.Plots()[0]).text);
		// A click on a locked button sets no cash and leaves all 20 menu buttons drawn.
		Program.Click(300, 300);
		Engine.Frame(0.02f);
		Assert.Equal("", Shown("cash"));
		Assert.Equal(20, Engine.buttons.Count);
	}

	[Fact]
	public void LevelSetsCashAndGoal () {
		// In these tests the point (100, 300) falls on the first level button.
		Program.Click(100, 300);
		Assert.Equal("$2000", Shown("cash"));
		Assert.Equal("Goal: $10000", Shown("goal"));

		Engine.Run(Program.Build);
		// Run has just cleared PlayerPrefs, so level 2 is unlocked only from here, before the
		// click at (500, 300) picks it.
		PlayerPrefs.SetInt("highestLevel", 2);
		Program.Click(500, 300);
		Assert.Equal("$3000", Shown("cash"));
		Assert.Equal("Goal: $30000", Shown("goal"));
	}

	[Fact]
	public void PlotsTurnEmptyAndBackAndEmptySpotsIgnorePresses () {
		Program.Click(100, 300);
		Assert.True(WaitFor(() => Program.Plots()[0].name == "emptySpot(Clone)", 22));
		// Pressing an empty spot neither charges anything nor replaces it.
		Program.Press(Program.Plots()[0]);
		Assert.Equal("$2000", Shown("cash"));
		Assert.Equal("emptySpot(Clone)", Program.Plots()[0].name);
		Assert.True(WaitFor(() => Program.Plots()[0].name != "emptySpot(Clone)", 17));
		// One more frame lets a building placed during the last frame run its Start before its tag
		// is read.
		Engine.Frame(0.02f);
		Assert.NotNull(Tag(Program.Plots()[0]));
	}

	[Fact]
	public void PriceRisesThenFallsAndTagBobs () {
		Program.Click(100, 300);
		GameObject plot = Program.Plots()[0];
		Transform tag = plot.transform.FindChild("priceTag(Clone)");
		var prices = new List<int>();
		var heights = new List<float>();
		// Records the price and tag height each frame until the building leaves the scene.
		while (Engine.scene.Contains(plot)) {
			prices.Add(Price(plot));
			heights.Add(tag.localPosition.y);
			Engine.Frame(0.02f);
		}
		int peak = prices.IndexOf(prices.Max());
		// A peak strictly inside the list proves the price both rose and fell.
		Assert.InRange(peak, 1, prices.Count - 2);
		Assert.Equal(prices.Take(peak + 1).Order(), prices.Take(peak + 1));
		Assert.Equal(prices.Skip(peak).OrderDescending(), prices.Skip(peak));
		// Within the first 100 frames, 2 s, the tag climbs close to 30 and is back near 20 at
		// frame 100.
		Assert.InRange(heights.Take(100).Max(), 29.5f, 30f);
		Assert.InRange(heights[100], 19.9f, 20.5f);
	}

	[Fact]
	public void BuyingTakesTheShownPriceAndSellingPaysTheCurrentOne () {
		// Before a level is picked the cash is 0, too little for any building.
		Program.Press(Program.Plots()[0]);
		Program.Click(100, 300);
		// The tag turns green once the first 0.2 s tick has marked the price as rising.
		Program.Wait(0.5f);
		GameObject plot = Program.Plots()[0];
		int price = Price(plot);
		Program.Press(plot);
		// Buying takes exactly the price shown before the press.
		Assert.Equal(2000 - price, Cash());
		Engine.Frame(0.02f);
		Assert.Equal(Color.green, Tag(plot).color);
		Assert.True(WaitFor(() => Tag(plot).color == Color.red, 11));
		int cash = Cash();
		price = Price(plot);
		Program.Press(plot);
		// Selling pays the price shown at that moment and turns the plot back into an empty spot.
		Assert.Equal(cash + price, Cash());
		Assert.Equal("emptySpot(Clone)", Program.Plots()[0].name);
	}

	[Fact]
	public void ReachingTheGoalWinsAndOpensTheNextLevel () {
		Program.Click(100, 300);
		// Buys an affordable building while its price rises, and sells it once its tag turns red.
		var lastPrice = new Dictionary<GameObject, int>();
		var bought = new HashSet<GameObject>();
		for (int frames = 0; Shown("won") == ""; frames++) {
			// 30000 frames of 0.02 s are 600 s.
			Assert.True(frames < 30000, "no win in 600 s of play");
			GameObject[] plots = Program.Plots().Where(p => Tag(p) != null).ToArray();
			// A plot never seen before is compared with int.MaxValue, so it cannot be bought until
			// a second frame shows its price going up.
			GameObject plot = plots.FirstOrDefault(p => Tag(p).color == Color.red
				|| !bought.Contains(p) && Price(p) > lastPrice.GetValueOrDefault(p, int.MaxValue) && Price(p) <= Cash());
			foreach (GameObject p in plots) {
				// Prices are stored before the press, so the next frame compares against this
				// frame's values.
				lastPrice[p] = Price(p);
			}
			if (plot == null) {
				Engine.Frame(0.02f);
			} else {
				bought.Add(plot);
				Program.Press(plot);
			}
		}
		Assert.Equal("You Won", Shown("won"));
		Assert.Equal(1, PlayerPrefs.GetInt("highestLevel"));
		Program.Click(100, 300);
		// A click straight after the win leaves the "You Won" text in place; only after 1 s does a
		// click open the menu, now with level 2 unlocked.
		Assert.Equal("You Won", Shown("won"));
		Program.Wait(1);
		Program.Click(100, 300);
		Engine.Frame(0.02f);
		Assert.Equal(new[] { "Level: 1", "Level: 2" }, Engine.buttons.Where(b => b != "locked"));
		Assert.Equal(20, Engine.buttons.Count);
	}

	[Fact]
	public void InterstitialShowsAtStartAndAfter180SecondsOfPlay () {
		// The first frame, run by the constructor, has already shown one interstitial.
		Assert.Contains("AdmobVNTIS interstitial shown", Printed());
		Program.Click(100, 300);
		// 179 s of play brings no interstitial; 2 s more pass the 180 s mark and bring one.
		Program.Wait(179);
		Assert.DoesNotContain("AdmobVNTIS", Printed());
		Program.Wait(2);
		Assert.Contains("AdmobVNTIS interstitial shown", Printed());
	}

	[Theory]
	[InlineData("showBanner", "banner shown|java admob.admob(You've just clicked showBanner, 0)")]
	[InlineData("hideBanner", "banner hidden|java admob.admob(You've just clicked hideBanner, 0)")]
	[InlineData("margin", "banner margins 0.3, 0.3|java admob.admob(You've just clicked margin, 0)")]
	[InlineData("marginAndAlign", "banner margins 0.1, 0|banner rules ALIGN_PARENT_BOTTOM|java admob.admob(You've just clicked margin&align, 0)")]
	[InlineData("rules", "banner rules ALIGN_PARENT_LEFT, CENTER_VERTICAL|java admob.admob(You've just clicked rules, 0)")]
	[InlineData("interstitial", "AdmobMIRETRA interstitial shown|java admob.admob(this text show when AdOpened, 1)")]
	public void AdButtonsCallThePluginAndToast (string button, string lines) {
		// Drops earlier output, so only the lines from this press are compared.
		Printed();
		Program.Press(GameObject.Find(button));
		// Every printed line must match the expected one, in the same order.
		Assert.Equal(lines.Split('|'), Printed().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
	}

	[Fact]
	public void PlacementButtonsDoNothingWithoutTheBannerObject () {
		GameObject.Destroy(GameObject.Find("AdmobMIRETRAObject"));
		// Destroy takes effect only at the end of a frame, so one frame runs before the presses.
		Engine.Frame(0.02f);
		Printed();
		foreach (string button in new[] { "margin", "marginAndAlign", "rules" }) {
			Program.Press(GameObject.Find(button));
		}
		// Nothing at all is printed, not even the Java toast line.
		Assert.Equal("", Printed());
	}
}
