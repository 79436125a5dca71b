/*
 * Declares a purchase handler with an Android public key, a product check and completion handling.
 */
using System;

namespace GoogleMobileAds.Api
{
	public interface IDefaultInAppPurchaseProcessor{
		string AndroidPublicKey { get; }
		void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);
		System.Boolean IsValidPurchase(string sku);
	}
}
