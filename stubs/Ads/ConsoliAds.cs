// Stand-in for the ConsoliAds ad SDK (an ad service, not rebuilt): no ad is fetched; each call writes which ad would show,
// none once ads are removed, and a rewarded video counts as watched at once.
using UnityEngine;

public class ConsoliAds : MonoBehaviour
{
	public static ConsoliAds Instance;
	public string productName, rateUsURL, moreFunURL;
	public MenuHandler MenuHandlerScript;

	void Awake ()
	{
		Instance = this;
	}

	public string RateUsURL ()
	{
		return rateUsURL;
	}

	public string MoreFunURL ()
	{
		return moreFunURL;
	}

	public void LogScreen (string message)
	{
		Debug.Log (message);
	}

	public void RewardedVideoCompleted ()
	{
		if (MyGameConstants.xpProvided)
		{
			MenuHandlerScript.RewardUserWithXPs ();
		}
		else
		{
			MenuHandlerScript.WatchVideoLevelButtonClicked ();
		}
	}
}

public static class ConsoliPELDERIXUtills
{
	public static void showBanner ()
	{
		Show ("banner");
	}

	public static void showAd (int scene)
	{
		Show ("interstitial " + scene);
	}

	public static void showExitAd ()
	{
		Show ("exit ad");
	}

	public static void showRewardedVideo ()
	{
		Debug.Log ("ad: rewarded video watched");
		ConsoliAds.Instance.RewardedVideoCompleted ();
	}

	public static void removeAds ()
	{
		PlayerPrefs.SetInt ("AdsRemoved", 1);
	}

	static void Show (string ad)
	{
		if (PlayerPrefs.GetInt ("AdsRemoved", 0) == 0)
		{
			Debug.Log ("ad: " + ad);
		}
	}
}
