/*
 * Implements the ad hooks of Advertising with Google Mobile Ads: a banner anchored at the bottom
 * and a full-screen interstitial, each held in one field. The public calls in Advertising reach
 * the overrides here. Each override runs the base hook first and then acts on the native ad
 * object. A request builds the ad, attaches handlers that only log, and starts a load with the
 * request from createAdRequest. Show, hide, display and destroy act only when the matching field
 * is not null, and an interstitial is shown only once IsLoaded reports true.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;
using System;

using System.Runtime.CompilerServices;

/// <summary>
/// Declares an attribute whose constructor takes a Type and keeps nothing of it, so marking a
/// method with it has no other effect in this code.
/// </summary>
public sealed class MonoPInvokeCallbackAttribute : Attribute
{
	public MonoPInvokeCallbackAttribute(Type type)
	{
	}
}

public class AdmobAdvertising : Advertising
{
	/// <summary>
	/// Set by RequestBannerAction and null until the first banner request, which is why the other
	/// banner overrides check it first.
	/// </summary>
	private BannerView bannerView;
	/// <summary>
	/// Holds the current interstitial; it is replaced on each request and checked for null before
	/// display or destroy.
	/// </summary>
	private InterstitialAd interstitial;

	public AdmobAdvertising()
	{
	}

	protected override void RequestBannerAction()
	{
		base.RequestBannerAction();

		string adUnitId = "YOUR_BANNER_AD_UNIT_ID";

		// SmartBanner sizes the banner to the screen width. A new view is built on every call, and
		// afterwards the field refers only to that newest view.
		this.bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);
		this.bannerView.AdLoaded += this.HandleAdLoaded;
		this.bannerView.AdFailedToLoad += this.HandleAdFailedToLoad;
		this.bannerView.AdOpened += this.HandleAdOpened;
		this.bannerView.AdClosing += this.HandleAdClosing;
		this.bannerView.AdClosed += this.HandleAdClosed;
		this.bannerView.AdLeftApplication += this.HandleAdLeftApplication;
		
		// The load is asynchronous; its result arrives later through HandleAdLoaded or
		// HandleAdFailedToLoad.
		this.bannerView.LoadAd(createAdRequest());
	
	}

	void HandleAdLoaded (object sender, EventArgs e)
	{
		Debug.Log ("Banner Cargado");
	}

	/// <summary>
	/// Only logs; nothing retries, so the banner stays empty until the next request.
	/// </summary>
	void HandleAdFailedToLoad (object sender, AdFailedToLoadEventArgs e)
	{
		Debug.Log ("Banner Failed to Load");
	}

	void HandleAdOpened (object sender, EventArgs e)
	{
		Debug.Log ("Banner Ad Open");
	}

	void HandleAdClosing (object sender, EventArgs e)
	{
		Debug.Log ("Banner Ad Closing");
	}

	void HandleAdClosed (object sender, EventArgs e)
	{
		Debug.Log ("Banner Ad Closed");
	}

	void HandleAdLeftApplication (object sender, EventArgs e)
	{
		Debug.Log ("Banner Left Aplication");
	}

	protected override void DestroyBannerAction()
	{
		base.DestroyBannerAction();

		// Guards against a destroy call made before any banner was requested.
		if(this.bannerView != null)
		{
			this.bannerView.Destroy();
		}
	}

	protected override void ShowBannerAction()
	{
		base.ShowBannerAction();

		if(this.bannerView != null)
		{
			this.bannerView.Show();
		}
	}

	protected override void HideBannerAction()
	{
		base.HideBannerAction();

		if(this.bannerView != null)
		{
			this.bannerView.Hide();
		}
	}

	protected override void RefreshAdAction()
	{
		base.RefreshAdAction();
	}

	/// <summary>
	/// Every request creates a new ad object with fresh handlers; the one before is destroyed.
	/// </summary>
	protected override void VRequestInterstitial()
	{
		base.VRequestInterstitial();

		string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";

		// Releases the previous native interstitial before the field is overwritten, because after
		// the assignment nothing here refers to it any more.
		if(this.interstitial != null)
		{
			this.interstitial.Destroy();
		}

		// Initialize InterstitialAd.
		this.interstitial = new InterstitialAd(adUnitId);

		// Called when an ad request has successfully loaded.
		this.interstitial.AdLoaded += HandleInterstitialLoaded;
		// Called when an ad request failed to load.
		this.interstitial.AdFailedToLoad += HandleInterstitialFailedToLoad;
		// Called when an ad is shown.
		this.interstitial.AdOpened += HandleInterstitialOpened;
		// Called when the ad is closing.
		this.interstitial.AdClosing += HandleInterstitialClosing;
		// Called when the ad is closed.
		this.interstitial.AdClosed += HandleInterstitialClosed;
		// Called when the ad click caused the user to leave the application.
		this.interstitial.AdLeftApplication += HandleInterstitialLeftApplication;

		this.interstitial.LoadAd(this.createAdRequest());
	}

	#region Interstitial callback handlers

	public void HandleInterstitialLoaded(object sender, EventArgs args)
	{
		Debug.Log("HandleInterstitialLoaded event received.");
	}
	
	public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		// args.Message carries the SDK's reason for the failure into the log.
		Debug.Log("HandleInterstitialFailedToLoad event received with message: "
		          + args.Message);
	}
	
	public void HandleInterstitialOpened(object sender, EventArgs args)
	{
		Debug.Log("HandleInterstitialOpened event received");
	}
	
	void HandleInterstitialClosing(object sender, EventArgs args)
	{
		Debug.Log("HandleInterstitialClosing event received");
	}
	
	public void HandleInterstitialClosed(object sender, EventArgs args)
	{
		Debug.Log("HandleInterstitialClosed event received");
	}
	
	public void HandleInterstitialLeftApplication(object sender, EventArgs args)
	{
		Debug.Log("HandleInterstitialLeftApplication event received");
	}

	#endregion

	protected override void VDisplayInterstitial()
	{
		base.VDisplayInterstitial();

		if(this.interstitial == null)
			return;

		// An interstitial that is still loading, or that failed, is skipped silently; the caller
		// must request again and display later.
		if (this.interstitial.IsLoaded())
		{
			this.interstitial.Show();
		}
	}

	protected override void VDestroyInterstitial()
	{
		base.VDestroyInterstitial();

		if(this.interstitial != null)
		{
			this.interstitial.Destroy();
		}
	}

	/// <summary>
	/// Builds the request shared by banner and interstitial loads: two registered test devices, a
	/// keyword, fixed demographic targeting, not tagged as child-directed, and one extra key-value
	/// pair.
	/// </summary>
	private AdRequest createAdRequest()
	{
		return new AdRequest.Builder()
			.AddTestDevice("SIMULATOR")
			.AddTestDevice("0123456789ABCDEF0123456789ABCDEF")
			.AddKeyword("game")
				.SetGender(Gender.Unknown)
				.SetBirthday(new DateTime(1980, 1, 1))
				.TagForChildDirectedTreatment(false)
				.AddExtra("color_bg", "9B30FF")
				.Build();
	}
}
