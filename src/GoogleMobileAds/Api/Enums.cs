/*
 * Enumerations for ad placement, native ad type, user gender and purchase outcome; AdPosition
 * counts up from Top at 0.
 */
using UnityEngine;
namespace GoogleMobileAds.Api {
public enum AdPosition {
	Top = 0,
	Bottom,
	TopLeft,
	TopRight,
	BottomLeft,
	BottomRight
};

/// <summary>
/// Types of native ads.
/// </summary>
public enum NativeAdType {
  CustomTemplate
};

public enum Gender {
  Unknown = 0,
  Male = 1,
  Female = 2
};

public enum PurchaseResolutionType {
  Failure = 0,
  Success = 1,
  Cancelled = 2,
  InvalidProduct = 3
};
}
