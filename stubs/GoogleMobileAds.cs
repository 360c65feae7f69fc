// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api): a plain ad service. LoadAd
// raises AdLoaded; Show, Hide and Destroy keep a state; each call is printed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Top, Bottom }

	public enum Gender { Unknown, Male, Female }

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public class AdRequest
	{
		public class Builder
		{
			/// <summary>
			/// Builder calls ignore their arguments here; the real builder records each one in the
			/// request.
			/// </summary>
			public Builder AddTestDevice(string deviceId) { return this; }
			public Builder AddKeyword(string keyword) { return this; }
			public Builder SetGender(Gender gender) { return this; }
			public Builder SetBirthday(DateTime birthday) { return this; }
			public Builder TagForChildDirectedTreatment(bool tag) { return this; }
			public Builder AddExtra(string key, string value) { return this; }
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class InterstitialAd
	{
		protected string adUnitId;
		protected bool loaded, shown, destroyed;

		public event EventHandler<EventArgs> AdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
		public event EventHandler<EventArgs> AdOpened;
		public event EventHandler<EventArgs> AdClosing;
		public event EventHandler<EventArgs> AdClosed;
		public event EventHandler<EventArgs> AdLeftApplication;

		public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

		protected virtual string Kind { get { return "interstitial"; } }

		protected void Call(string what) { Engine.Print("ad", Kind + " " + adUnitId + " " + what); }

		/// <summary>
		/// Succeeds at once and raises AdLoaded inside the call; the real ad loads in the
		/// background and can fail.
		/// </summary>
		public void LoadAd(AdRequest request)
		{
			Call("load");
			loaded = true;
			if (AdLoaded != null) AdLoaded(this, EventArgs.Empty);
		}

		public bool IsLoaded() { return loaded && !destroyed; }

		public void Show()
		{
			Call("show");
			shown = true;
			if (AdOpened != null) AdOpened(this, EventArgs.Empty);
		}

		public void Destroy()
		{
			Call("destroy");
			destroyed = true;
		}
	}

	public class BannerView : InterstitialAd
	{
		public BannerView(string adUnitId, AdSize size, AdPosition position) : base(adUnitId) { }

		protected override string Kind { get { return "banner"; } }

		public void Hide()
		{
			Call("hide");
			shown = false;
		}
	}
}
