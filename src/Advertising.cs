/*
 * Base class of the ad front end. Each public method forwards to a protected virtual hook that
 * does nothing here, so a subclass such as AdmobAdvertising does the real work by overriding the
 * hooks. Banner, interstitial and video calls are independent of each other.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class Advertising
{
	private int _interstitialTimes;
	private bool sessionFree;

	private bool _isInterstitialReady;


	public Advertising()
	{
	}

	#region Banner

	public void RequestABanner()
	{

		// While sessionFree is true no banner is requested; show, hide and destroy are not gated
		// and always pass through.
		if(sessionFree)
			return;

		this.RequestBannerAction();
	}

	public void ShowBanner()
	{
		this.ShowBannerAction();
	}

	public void HideBanner()
	{
		this.HideBannerAction();
	}
	
	public void DestroyBanner()
	{
		this.DestroyBannerAction();
	}

	protected virtual void RequestBannerAction()
	{

	}

	protected virtual void DestroyBannerAction()
	{
	}

	protected virtual void HideBannerAction()
	{
	}

	protected virtual void ShowBannerAction()
	{
	}

	protected virtual void RefreshAdAction()
	{

	}

	#endregion

	#region Interstitial


	public void RequestInterstitial()
	{
		this.VRequestInterstitial();
	}

	public void DisplayInterstitial()
	{
		this.VDisplayInterstitial();

	}

	public void DestroyInterstitial()
	{
		this.VDestroyInterstitial();
	}

	protected virtual void VRequestInterstitial()
	{
	}

	protected virtual void VDisplayInterstitial()
	{
	}

	protected virtual void VDestroyInterstitial()
	{
	}

	#endregion

	#region Video

	public void DisplayVideo()
	{
		this.VDisplayVideo();
	}
	
	public void DisplayVideoWithReward(UnityAds.UnityAdsVideoCompleted callback, string zoneId, string rewardItemKey)
	{
		
		// The callback, zone id and reward key pass unchanged to the hook; the base hook ignores
		// them, so nothing plays unless a subclass overrides it.
		this.VDisplayVideoWithReward(callback, zoneId, rewardItemKey);
	}
	
	protected virtual void VDisplayVideo()
	{
	}
	
	protected virtual void VDisplayVideoWithReward(UnityAds.UnityAdsVideoCompleted callback, string zoneId, string rewardItemKey)
	{
	}

	#endregion


}
