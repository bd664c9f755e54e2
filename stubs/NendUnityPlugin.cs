// Stand-in for the nend ad SDK (NendUnityPlugin): it serves no ad here. The banner shows nothing and reports that it
// received none; a rewarded video's load fails with errorCode 204 (no ad), reported when the SDK is next polled
// (IsLoaded), as the real SDK reports it later from its native side rather than inside Load.
using System;
using UnityEngine;

namespace NendUnityPlugin.Common
{
	public class NendAdErrorEventArgs : EventArgs
	{
		internal NendAdErrorEventArgs() { }
	}
}

namespace NendUnityPlugin.AD
{
	// A component, as in the SDK; after each Show it reports AdFailedToReceive on its next Update
	public class NendAdBanner : MonoBehaviour
	{
		bool m_failPending;	// shown, and not yet told that no ad came

		public event EventHandler<NendUnityPlugin.Common.NendAdErrorEventArgs> AdFailedToReceive;
#pragma warning disable 0067	// never raised: no ad is served
		public event EventHandler AdReceived;
#pragma warning restore 0067

		public void Show() { m_failPending = true; }
		public void Hide() { m_failPending = false; }

		void Update()
		{
			if (!m_failPending) return;
			m_failPending = false;
			if (AdFailedToReceive != null) AdFailedToReceive(this, new NendUnityPlugin.Common.NendAdErrorEventArgs());
		}
	}
}

namespace NendUnityPlugin.AD.Video
{
	public delegate void NendAdVideoError(NendAdVideo instance, int errorCode);
	public delegate void NendAdVideoCallback(NendAdVideo instance);
	public delegate void NendAdVideoRewarded(NendAdVideo instance, NendAdRewardedItem rewardedItem);

	public class NendAdRewardedItem
	{
		internal NendAdRewardedItem() { }
	}

	public abstract class NendAdVideo
	{
		const int NoAd = 204;
		bool m_loadPending;

		public event NendAdVideoError AdFailedToLoad;
		public event NendAdVideoCallback AdFailedToPlay;
#pragma warning disable 0067	// never raised: nothing plays
		public event NendAdVideoCallback AdClosed;
#pragma warning restore 0067

		public void Load() { m_loadPending = true; }

		// The pending load's failure is delivered here, so that it never comes inside Load()
		public bool IsLoaded()
		{
			if (m_loadPending) {
				m_loadPending = false;
				if (AdFailedToLoad != null) AdFailedToLoad(this, NoAd);
			}
			return false;
		}

		// Nothing is loaded, so showing fails to play
		public void Show()
		{
			if (AdFailedToPlay != null) AdFailedToPlay(this);
		}
	}

	public class NendAdRewardedVideo : NendAdVideo
	{
		NendAdRewardedVideo() { }

#pragma warning disable 0067	// never raised: nothing plays
		public event NendAdVideoRewarded Rewarded;
#pragma warning restore 0067

		public static NendAdRewardedVideo NewVideoAd(string spotId, string apiKey)
		{
			return new NendAdRewardedVideo();
		}
	}
}
