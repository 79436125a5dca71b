using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
  /// <summary>
  /// Interface for objects which load native ads.
  /// </summary>
  internal interface IAdLoaderClient
  {
    /// <summary>
    /// Raised when a load fails, instead of LoadAd throwing.
    /// </summary>
    event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

    event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

    /// <summary>
    /// Results arrive only through the events above, so handlers should be attached before this is
    /// called.
    /// </summary>
    void LoadAd(AdRequest request);
  }
}
