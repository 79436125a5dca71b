// Stands in for the Google Mobile Ads SDK, which can't be had here: no ad is fetched or drawn, and
// each call prints what it was asked to do.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
	}

	public class CustomNativeEventArgs : EventArgs
	{
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	/// <summary>
	/// A loaded banner shows itself at its position until it is hidden.
	/// </summary>
	public class BannerView
	{
		private readonly AdPosition position;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			this.position = position;
		}

		public void LoadAd(AdRequest request)
		{
			Debug.Log("ad: banner shown at " + this.position);
		}

		public void Hide()
		{
			Debug.Log("ad: banner hidden");
		}
	}

	public class InterstitialAd
	{
		private bool loaded;

		public InterstitialAd(string adUnitId)
		{
		}

		public void LoadAd(AdRequest request)
		{
			this.loaded = true;
			Debug.Log("ad: interstitial loaded");
		}

		public bool IsLoaded()
		{
			return this.loaded;
		}

		public void Show()
		{
			Debug.Log("ad: interstitial shown");
		}
	}
}
