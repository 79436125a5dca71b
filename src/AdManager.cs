/*
 * Keeps one lazily created AdManager that owns a banner and an interstitial. ShowInternal creates
 * and loads a banner at the bottom of the screen, and CancelInternal hides it. RequestInterstitial
 * loads a new interstitial, which ShowInterstitial shows once it has loaded. Call ShowInternal
 * before CancelInternal, and RequestInterstitial before ShowInterstitial, because the later calls
 * use the objects the earlier ones create.
 */
using GoogleMobileAds.Api;

/// <summary>
/// The game's ads: a banner while the start screen waits and an interstitial between rounds.
/// </summary>
public class AdManager
{
	private const string bannerAdUnitId = "ca-app-pub-3940256099942544/6300978111";

	private const string interstitialAdUnitId = "ca-app-pub-3940256099942544/1033173712";

	private static AdManager instance;

	private BannerView bannerView;

	private InterstitialAd interstitial;

	public static AdManager GetInstance()
	{
		if (instance == null)
		{
			instance = new AdManager();
		}
		return instance;
	}

	public void ShowInternal()
	{
		this.bannerView = new BannerView(bannerAdUnitId, AdSize.Banner, AdPosition.Bottom);
		this.bannerView.LoadAd(new AdRequest.Builder().Build());
	}

	public void CancelInternal()
	{
		this.bannerView.Hide();
	}

	public void RequestInterstitial()
	{
		this.interstitial = new InterstitialAd(interstitialAdUnitId);
		this.interstitial.LoadAd(new AdRequest.Builder().Build());
	}

	public void ShowInterstitial()
	{
		// An interstitial that has not finished loading is skipped, not waited for.
		if (this.interstitial.IsLoaded())
		{
			this.interstitial.Show();
		}
	}
}
