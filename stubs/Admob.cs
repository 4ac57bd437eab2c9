/*
 * Stand-in for the ad plugin: no ad service is reached here. Each call prints one line of what the
 * plugin would do, with its values.
 */
using System;
using System.Linq;
using UnityEngine;

public class AdmobMIRETRA : MonoBehaviour {
	public enum Rules { ALIGN_PARENT_BOTTOM, ALIGN_PARENT_LEFT, CENTER_VERTICAL }

	public static AdmobMIRETRA _get () {
		return Engine.FindObject<AdmobMIRETRA>();
	}

	public static void _showBanner () {
		Console.WriteLine("banner shown");
	}

	public static void _hideBanner () {
		Console.WriteLine("banner hidden");
	}

	public void setMargins (float horizontal, float vertical) {
		Console.WriteLine("banner margins " + horizontal + ", " + vertical);
	}

	public void setRules (Rules[] rules, int count) {
		Console.WriteLine("banner rules " + string.Join(", ", rules.Take(count)));
	}
}

public class AdmobMIRETRA_Interstitial : MonoBehaviour {
	public event Action OnAdOpened;

	public static AdmobMIRETRA_Interstitial _get () {
		return Engine.FindObject<AdmobMIRETRA_Interstitial>();
	}

	public static void _showInterstitialImmediately () {
		Console.WriteLine("AdmobMIRETRA interstitial shown");
		_get()?.OnAdOpened?.Invoke();
	}
}

public class AdmobVNTIS_Interstitial : MonoBehaviour {
	public void showInterstitial () {
		Console.WriteLine("AdmobVNTIS interstitial shown");
	}
}
