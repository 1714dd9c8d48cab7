// Stand-ins for the analytics and ad plug-ins: no service is reached and no ad is shown; each call
// is printed.
using System;

public class GoogleAnalytics : UnityEngine.MonoBehaviour {

	public static GoogleAnalytics instance;

	public GoogleAnalytics () {
		instance = this;
	}

	public void LogScreen (string title) {
		Console.WriteLine ("[analytics] " + title);
	}
}

public class AdmobVNTIS {

	public static void _showBanner () {
		Console.WriteLine ("[ad] banner");
	}
}

public class AdmobVNTIS_Interstitial {

	public static void _showInterstitial () {
		Console.WriteLine ("[ad] interstitial");
	}
}
