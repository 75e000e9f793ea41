// Stand-in for the ad service (the ads manager over Google Mobile Ads): prints what it is asked,
// and shows no banner or interstitial while the saved RemoveAds is 1.
using System;
using GoogleMobileAds.Api;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { TopLeft }

	public enum AdSize { Banner }
}

public class _ads_manager
{
	public static readonly _ads_manager Instance = new _ads_manager();

	static bool adsRemoved => PlayerPrefs.GetInt("RemoveAds") == 1;

	public void _show_admob_Banner_new(AdPosition position, AdSize size, bool loadNew)
	{
		if (!adsRemoved)
			Console.WriteLine("[ads] banner " + size + " at " + position);
	}

	public void hideBanner(bool destroy)
	{
		Console.WriteLine("[ads] banner hidden");
	}

	public void _show_admob_interstitial_Ad()
	{
		if (!adsRemoved)
			Console.WriteLine("[ads] interstitial");
	}
}
