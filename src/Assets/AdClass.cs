/*
 * Drives banner ads and rewarded-video ads from a per-frame Update that steps three integer state
 * machines. The bottom banner shows a NendUnityPlugin banner first. It switches to a Google Mobile
 * Ads bottom banner once the Nend banner reports a failure. The top banner is Google only. A video
 * request plays a Nend rewarded video and hands over to a Google rewarded video when loading or
 * playing fails; SDK callbacks then move the state on or end it through StopAd. Init must run
 * before Update, and callers poll IsStopAd and IsAdSuccess to learn how a request ended.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;

public class AdClass
{
    private NendUnityPlugin.AD.NendAdBanner m_nendBanner = null;
    private NendUnityPlugin.AD.Video.NendAdRewardedVideo m_InterstitialVideoAd = null;

    /// <summary>
    /// Shared by both banner machines: BannerStop ends the top and the bottom banner together, and
    /// either start method clears it for both.
    /// </summary>
    private bool m_bannerStop = false;
    /// <summary>
    /// Video state: 0 idle, 50 load, 51 wait for the load, 52 showing, 200 Google fallback, 201
    /// Google loading or showing. 100 and 1 end the request two frames later without showing
    /// anything.
    /// </summary>
    private int m_interMove = 0;
    /// <summary>
    /// Bottom banner state runs from 0 to 5 and the top banner state from 0 to 2, both advanced in
    /// Update.
    /// </summary>
    private int m_bannerMove = 0;
    private int m_bannerTopMove = 0;

    /// <summary>
    /// When false, every start method returns at once, Update does nothing and IsStopAd reports
    /// true.
    /// </summary>
    private bool m_FREE = true;

    private GameObject m_endBtn = null;

    private bool m_interStop = true;

    private bool m_amazonFlag = false;

    /// <summary>
    /// Set only by a reward callback and cleared by StartAd or by a failed Google load, so it tells
    /// whether the last request earned its reward.
    /// </summary>
    private bool m_adSuccess = false;
    private bool m_nendBannerSuccess = false;

    private BannerView m_googleBannerBottomView = null;
    private BannerView m_googleBannerTopView = null;
	private string m_googleBannerId = string.Empty;
    private RewardBasedVideoAd m_googleRewardBasedVideo = null;
	private string m_googleInternalId = string.Empty;


	public bool IsAdSuccess() {
		return m_adSuccess;
	}

	public void Init(bool free,string amazonKey,string NendMovieSpotId,string NendMovieApiKey,string NendFullSpotId,string NendFullApiKey,bool debug,bool amazonFlag,string googleApiId,string googleBannerId,string googleInternalId)
    {
        m_amazonFlag = amazonFlag;
        m_amazonFlag = false;

        m_FREE = free;

        GameObject obj = GameObject.Find("AdCanvas");

        // transform.Find also reaches an inactive child, but AdCanvas itself must be active for
        // GameObject.Find to return it.
        m_endBtn = obj.transform.Find("AdEndButton").gameObject;
        m_endBtn.SetActive(false);

		// With an empty app id the Google video object stays null, and m_googleInternalId stays
		// empty as well.
		if(googleApiId != string.Empty) {
			m_googleBannerId = googleBannerId;

			m_googleInternalId = googleInternalId;
			MobileAds.Initialize(googleApiId);

			m_googleRewardBasedVideo = RewardBasedVideoAd.Instance;
			m_googleRewardBasedVideo.OnAdLoaded += GoogleHandleRewardBasedVideoLoad;
			m_googleRewardBasedVideo.OnAdFailedToLoad += GoogleHandleRewardBasedVideoFailedToLoad;
			m_googleRewardBasedVideo.OnAdRewarded += GoogleHandleRewardBasedVideoRewarded;
			m_googleRewardBasedVideo.OnAdClosed += GoogleHandleRewardBasedVideoClosed;
		}

        // Keeps a repeated Init from looking up the banner again and attaching the Nend handlers a
        // second time.
        if(m_nendBanner != null) {
            return;
        }

        m_nendBanner = GameObject.Find("NendBannerObject").GetComponent<NendUnityPlugin.AD.NendAdBanner>();
        m_nendBanner.AdFailedToReceive += this.OnFailToReceiveBannerNendAd;
        m_nendBanner.AdReceived += this.OnReceiveBannerNendAd;
        // The banner starts hidden; Update shows it in state 2.
        m_nendBanner.Hide();

        // Any exception while creating the video ad is swallowed, which leaves
        // m_InterstitialVideoAd null.
        try {
            m_InterstitialVideoAd = NendUnityPlugin.AD.Video.NendAdRewardedVideo.NewVideoAd(NendMovieSpotId,NendMovieApiKey);

            // Both a load failure and a play failure hand over to the Google fallback that Update
            // runs in state 200.
            m_InterstitialVideoAd.AdFailedToLoad += delegate (NendUnityPlugin.AD.Video.NendAdVideo instance,int errorCode)
            {
                m_interMove = 200;
            };

            m_InterstitialVideoAd.AdFailedToPlay += delegate (NendUnityPlugin.AD.Video.NendAdVideo instance)
            {
                m_interMove = 200;
            };


            m_InterstitialVideoAd.AdClosed += delegate (NendUnityPlugin.AD.Video.NendAdVideo instance)
            {
				// Closing ends the request only while the Nend video is showing. After a reward,
				// StopAd has already set the state to 0, so this check does nothing.
				if(m_interMove == 52) {
					StopAd();
				}
            };


            m_InterstitialVideoAd.Rewarded += delegate (NendUnityPlugin.AD.Video.NendAdVideo instance,NendUnityPlugin.AD.Video.NendAdRewardedItem rewardedItem)
            {
                m_adSuccess = true;
				StopAd();
			};
		}
		catch(Exception) {
		}
	}

    /// <summary>
    /// Shows the Google video as soon as it loads; Update moved to state 201 before the load began.
    /// </summary>
    public void GoogleHandleRewardBasedVideoLoad(object sender,EventArgs args)
    {
        m_googleRewardBasedVideo.Show();
	}

	public void GoogleHandleRewardBasedVideoFailedToLoad(object sender,AdFailedToLoadEventArgs args)
    {
		// Update also calls this with null arguments when no Google video id is set, which is why
		// args is read with a null-conditional.
		Debug.Log("GoogleAdsFailed:" + args?.Message);
		if(m_amazonFlag) {
			m_interMove = 100;
		}
		else {
			m_adSuccess = false;
			StopAd();
		}
	}

    public void GoogleHandleRewardBasedVideoClosed(object sender,EventArgs args)
    {
		// Like the Nend close handler, this ends the request only if a reward has not already
		// ended it.
		if(m_interMove == 201) {
			StopAd();
		}
	}

    public void GoogleHandleRewardBasedVideoRewarded(object sender,Reward args)
    {
        m_adSuccess = true;
		StopAd();
	}

    public string GetDebugString()
    {
        return string.Empty;
    }

    public void SetHtmlId(string id)
    {
    }

    public void TopBannerStart()
    {
        if(m_FREE == false) {
            return;
        }

        // Ignored while a top banner is in progress; clearing m_bannerStop also re-enables a
        // stopped bottom banner that has not yet reached state 0.
        if(m_bannerTopMove != 0) {
            return;
        }

        m_bannerStop = false;
        m_bannerTopMove = 1;
    }

    public void BannerStart()
    {
        if(m_FREE == false) {
            return;
        }

        if(m_bannerMove != 0) {
            return;
        }

        m_bannerStop = false;
        // Starts at state 2, so state 1 of the bottom machine is not entered from here.
        m_bannerMove = 2;
    }

	public void BannerStop() {
		m_bannerStop = true;
    }

    public void StartAd()
    {
        if(m_FREE == false) {
            return;
        }
		
		// A new request resets the result and restarts the video machine even if an earlier one is
		// still running.
		m_adSuccess = false;
        m_interStop = false;
		if(m_amazonFlag) {
			m_interMove = 100;
		}
		else {
			m_interMove = 50;
		}
	}

    public bool IsStopAd()
    {
        if(m_FREE == false) {
            return true;
        }

        return m_interStop;
	}
    public void StopAd()
    {
        m_interStop = true;
        m_interMove = 0;
    }

    public void OnScreenSizeChanged()
    {
    }

    public void OnFailToReceiveBannerNendAd(object sender,NendUnityPlugin.Common.NendAdErrorEventArgs args)
    {
        m_nendBannerSuccess = false;
    }
    public void OnReceiveBannerNendAd(object sender,EventArgs args)
    {
        m_nendBannerSuccess = true;
    }

    private AdRequest GetAdRequest()
    {
        // Every Google request registers the same fixed test device id.
        return new AdRequest.Builder().AddTestDevice("F4AAE6345ADFF96793D1D39A23E92DF9").Build();
    }

	public void Update()
    {
        if(m_FREE == false) {
            return;
        }

        switch(m_bannerMove) {
            case 1:
                m_bannerMove++;
                break;

            case 2:
                if(m_bannerStop) {
                    m_bannerMove = 0;
                    break;
                }
                else {
                    // Marked successful before Show, so only a failure callback that arrives
                    // afterwards sends state 3 on to the Google banner.
                    m_nendBannerSuccess = true;
                    m_nendBanner.Show();
                    m_bannerMove++;
                }
                break;

            case 3:
                if(m_bannerStop) {
                    m_nendBanner.Hide();
                    m_bannerMove = 0;
                    break;
                }
                else if(m_nendBannerSuccess == false) {
                    m_nendBanner.Hide();
                    m_bannerMove++;
                }
                break;

            case 4:
                // Without a Google banner id, the bottom machine goes idle after the Nend banner
                // fails, and no banner is shown.
                if(m_googleBannerId != string.Empty) {
					Debug.Log("Google AD Start");
                    m_googleBannerBottomView = new BannerView(m_googleBannerId,AdSize.Banner,AdPosition.Bottom);

                    AdRequest request = GetAdRequest();
                    m_googleBannerBottomView.LoadAd(request);

                    m_bannerMove++;
                }
                else {
                    m_bannerMove = 0;
                }
                break;

            case 5:
                // Only the stop flag ends state 5; this code does not watch the Google banner's
                // own load result.
                if(m_bannerStop) {
                    m_googleBannerBottomView.Destroy();
                    m_googleBannerBottomView = null;
                    m_bannerMove = 0;
                }
                break;
        }

        switch(m_bannerTopMove) {
            case 1:
                if(m_googleBannerId != string.Empty) {
                    m_googleBannerTopView = new BannerView(m_googleBannerId,AdSize.Banner,AdPosition.Top);

                    AdRequest request = GetAdRequest();

                    m_googleBannerTopView.LoadAd(request);
                    m_bannerTopMove++;
                }
                else {
                    m_bannerTopMove = 0;
                }
                break;

            case 2:
                if(m_bannerStop) {
                    m_googleBannerTopView.Destroy();
                    m_googleBannerTopView = null;
                    m_bannerTopMove = 0;
                }
                break;
        }

        // Example: StartAd sets 50. The next Update calls Load and moves to 51. Later frames poll
        // IsLoaded and show the ad at 52. The Rewarded or AdClosed callback then returns the state
        // to 0.
        switch(m_interMove) {
			case 100:
				m_interMove = 1;
				break;

            case 1:
				StopAd();
				break;

            case 50:
                m_InterstitialVideoAd.Load();

                m_interMove++;
                break;

            case 51:
                if(m_InterstitialVideoAd.IsLoaded()) {
                    m_interMove++;
                    m_InterstitialVideoAd.Show();
                }
                break;

            case 200:
                if(m_googleInternalId != string.Empty) {
                    AdRequest request = GetAdRequest();

                    m_interMove++;
                    m_googleRewardBasedVideo.LoadAd(request,m_googleInternalId);
				}
				else {
					// Without a Google video id, the fallback fails at once and the request ends
					// without a reward.
					GoogleHandleRewardBasedVideoFailedToLoad(null,null);
				}
                break;
        }
    }
}
