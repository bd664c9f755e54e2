// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): it serves no ad here. A reward video's load fails
// ("no fill") through OnAdFailedToLoad; banners show nothing. The one test switch, RewardBasedVideoAd.ServeNextForTest,
// makes the next reward video load, reward and close.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public static class MobileAds
	{
		public static void Initialize(string appId) { }
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
		AdSize() { }
	}

	public enum AdPosition { Top, Bottom }

	public class AdRequest
	{
		AdRequest() { }

		public class Builder
		{
			public Builder AddTestDevice(string deviceId) { return this; }
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class BannerView
	{
		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }
		public void LoadAd(AdRequest request) { }
		public void Destroy() { }
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; private set; }
		internal AdFailedToLoadEventArgs(string message) { Message = message; }
	}

	public class Reward : EventArgs
	{
		internal Reward() { }
	}

	public class RewardBasedVideoAd
	{
		static RewardBasedVideoAd s_instance = new RewardBasedVideoAd();
		static bool s_serveNext;

		static RewardBasedVideoAd()
		{
			Host.Resetting += () => { s_instance = new RewardBasedVideoAd(); s_serveNext = false; };
		}

		public static RewardBasedVideoAd Instance { get { return s_instance; } }

		// Test switch: the next LoadAd loads; Show then rewards and closes. Nothing else serves an ad.
		public static void ServeNextForTest() { s_serveNext = true; }

		bool m_loaded;

		RewardBasedVideoAd() { }

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<Reward> OnAdRewarded;
		public event EventHandler<EventArgs> OnAdClosed;

		public void LoadAd(AdRequest request, string adUnitId)
		{
			if (s_serveNext) {
				s_serveNext = false;
				m_loaded = true;
				if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
			} else {
				if (OnAdFailedToLoad != null) OnAdFailedToLoad(this, new AdFailedToLoadEventArgs("no fill"));
			}
		}

		public void Show()
		{
			if (!m_loaded) return;
			m_loaded = false;
			if (OnAdRewarded != null) OnAdRewarded(this, new Reward());
			if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
		}
	}
}
