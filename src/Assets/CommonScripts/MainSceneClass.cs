/*
 * Keeps scene changes, the loading sign, debug text, ads, music and sound effects in one component
 * that survives scene loads. Ad calls pass through to an AdClass and do nothing until AdInit has
 * made one. Music plays on one looping source; BGMFadePlay and BGMFadeStop only set a timer and
 * the next number, and Update counts the timer down, lowering the volume, then stops and starts
 * the next piece. Sound effects play on a pool of sources, a free one chosen per call. The clip
 * and source fields must be filled before any music or sound call, since those calls use them
 * without null checks.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// メインシーン（シーンをまたいで残る：シーン切り替え・ロード表示・サウンド・広告）
/// </summary>
public class MainSceneClass : MonoBehaviour
{
	// BGM（ParentScene.BGM_NO順）
	[SerializeField]
	private AudioClip[] m_bgmClip = null;
	// SE（GLOBAL_SE_DEFINE順）
	[SerializeField]
	private AudioClip[] m_seClip = null;
	// BGM再生
	[SerializeField]
	private AudioSource m_bgmSource = null;
	// SE再生チャンネル
	[SerializeField]
	private AudioSource[] m_seSource = null;
	// ロード表示
	[SerializeField]
	private GameObject m_loading = null;
	// デバッグ表示
	[SerializeField]
	private Text m_debugText = null;

	// BGMフェード時間
	private const float BGM_FADE_TIME = 0.5f;

	// 広告
	private AdClass m_ad = null;
	// リリース版
	private bool m_release = false;
	// 再生中のBGM番号
	private int m_bgmNo = -1;
	// フェード後に再生するBGM番号（-1なら停止）
	private int m_nextBgmNo = -1;
	// フェード残り時間
	private float m_bgmFadeTimer = 0.0f;
	// ボリューム
	private float m_bgmVolume = 1.0f;
	/// <summary>
	/// Applied to each channel when a clip starts in PlayChannel and at once in SetSEVolume.
	/// </summary>
	private float m_seVolume = 1.0f;
	// 最後に再生したSE番号
	private int m_seNo = -1;

	// ----------------------------------------
	// 広告

	// AD初期化
	public void AdInit(bool free, string amazonKey, string nendMovieSpotId, string nendMovieApiKey, string nendFullSpotId, string nendFullApiKey,
						bool debug, bool amazonFlag, string googleApiId, string googleBannerId, string googleInternalId)
	{
		// Each call replaces any earlier AdClass.
		m_ad = new AdClass();
		m_ad.Init(free, amazonKey, nendMovieSpotId, nendMovieApiKey, nendFullSpotId, nendFullApiKey, debug, amazonFlag, googleApiId, googleBannerId, googleInternalId);
	}
	// リリース版にする
	public void SetRelease()
	{
		m_release = true;
	}
	// バナー起動
	public void BannerStart()
	{
		if (m_ad != null)
			m_ad.BannerStart();
	}
	// 上バナー起動
	public void TopBannerStart()
	{
		if (m_ad != null)
			m_ad.TopBannerStart();
	}
	// バナー停止
	public void BannerStop()
	{
		if (m_ad != null)
			m_ad.BannerStop();
	}
	// 広告開始
	public void StartAd()
	{
		if (m_ad != null)
			m_ad.StartAd();
	}
	// 広告終了したかどうか
	public bool IsStopAd()
	{
		if (m_ad != null)
			return m_ad.IsStopAd();
		// With no AdClass the ad counts as finished but not successful.
		return true;
	}
	// 広告成功したかどうか
	public bool IsSuccessAd()
	{
		if (m_ad != null)
			return m_ad.IsAdSuccess();
		return false;
	}

	// ----------------------------------------
	// シーン

	// 次のシーンへ
	public void NextScene(string sceneName)
	{
		SetLoadingVisible(true);
		SceneManager.LoadScene(sceneName);
	}
	// ロード表示
	public void SetLoadingVisible(bool visible)
	{
		if (m_loading != null)
			m_loading.SetActive(visible);
	}
	// デバッグテキスト（リリース版では出さない）
	public void SetDebugText(string text)
	{
		// In a release build the text is left as it was.
		if (!m_release && (m_debugText != null))
			m_debugText.text = text;
	}

	// ----------------------------------------
	// BGM

	// BGM再生中かどうか
	public bool IsBGMPlay()
	{
		return m_bgmSource.isPlaying;
	}
	// BGM再生（番号）
	public void BGMPlay(int no)
	{
		if ((no >= 0) && (no < m_bgmClip.Length))
			BGMPlay(m_bgmClip[no]);
	}
	// BGM再生（クリップ）
	public void BGMPlay(AudioClip clip)
	{
		// Stopping first clears any fade in progress, so a pending fade cannot later stop or
		// replace this clip.
		BGMStop();
		// A clip not in m_bgmClip gives -1, so GetBgmNo reports none while it plays.
		m_bgmNo = System.Array.IndexOf(m_bgmClip, clip);
		m_bgmSource.clip = clip;
		m_bgmSource.loop = true;
		m_bgmSource.volume = m_bgmVolume;
		m_bgmSource.Play();
	}
	// BGM停止
	public void BGMStop()
	{
		m_bgmFadeTimer = 0.0f;
		m_bgmNo = -1;
		m_bgmSource.Stop();
	}
	// BGM一時停止
	public void BGMPause(bool pause)
	{
		if (pause)
			m_bgmSource.Pause();
		else
			m_bgmSource.UnPause();
	}
	// 再生中のBGM番号（なしは-1）
	public int GetBgmNo()
	{
		return m_bgmNo;
	}
	// BGM再生（フェードアウト→Play）
	public void BGMFadePlay(int no)
	{
		// With nothing playing there is nothing to fade, so the piece starts at once.
		if (!IsBGMPlay())
		{
			BGMPlay(no);
			return;
		}
		m_nextBgmNo = no;
		m_bgmFadeTimer = BGM_FADE_TIME;
	}
	// BGM停止（フェードアウト→Stop）
	public void BGMFadeStop()
	{
		if (!IsBGMPlay())
			return;
		m_nextBgmNo = -1;
		m_bgmFadeTimer = BGM_FADE_TIME;
	}
	// BGMボリューム
	public void SetBGMVolume(float vol)
	{
		m_bgmVolume = vol;
		m_bgmSource.volume = vol;
	}

	// ----------------------------------------
	// SE

	// 指定SEが再生中かどうか
	public bool IsSePlay(int no)
	{
		for (int i = 0; i < m_seSource.Length; i++)
		{
			// An invalid number gives a null clip to compare with.
			if (m_seSource[i].isPlaying && (m_seSource[i].clip == GetSeClip(no)))
				return true;
		}
		return false;
	}
	// 終了していないSEがあるかどうか
	public bool IsAllSePlay()
	{
		for (int i = 0; i < m_seSource.Length; i++)
		{
			if (m_seSource[i].isPlaying)
				return true;
		}
		return false;
	}
	// チャンネル指定SE再生
	public void SEPlay(int channel, AudioClip clip)
	{
		PlayChannel(channel, clip, false);
	}
	// チャンネル指定SE再生（番号）
	public void SEPlay(int channel, int no)
	{
		// Unlike the free-channel overloads, this one takes the given channel even if it is busy,
		// cutting what plays there.
		if (GetSeClip(no) != null)
		{
			// Only the numbered overloads record m_seNo; clip overloads leave it.
			m_seNo = no;
			PlayChannel(channel, GetSeClip(no), false);
		}
	}
	// 空きチャンネルでSE再生
	public bool SEPlay(AudioClip clip)
	{
		int channel = GetFreeChannel();
		if ((clip == null) || (channel < 0))
			return false;
		PlayChannel(channel, clip, false);
		return true;
	}
	// SE再生（番号）
	public bool SEPlay(int no)
	{
		return SEPlay(no, false);
	}
	// SE再生（番号・ループ）
	public bool SEPlay(int no, bool loop)
	{
		// The first source not playing is used; when all are busy nothing plays and false is
		// returned.
		int channel = GetFreeChannel();
		if ((GetSeClip(no) == null) || (channel < 0))
			return false;
		m_seNo = no;
		PlayChannel(channel, GetSeClip(no), loop);
		return true;
	}
	// 最後に再生したSE番号
	public int GetSeNo()
	{
		return m_seNo;
	}
	// ループ中のSEを全部止める
	public void SeAllLoopStop()
	{
		for (int i = 0; i < m_seSource.Length; i++)
		{
			// One-shot effects are left to finish.
			if (m_seSource[i].loop && m_seSource[i].isPlaying)
				m_seSource[i].Stop();
		}
	}
	// SEボリューム
	public void SetSEVolume(float vol)
	{
		m_seVolume = vol;
		for (int i = 0; i < m_seSource.Length; i++)
			m_seSource[i].volume = vol;
	}

	// SEクリップ取得（GLOBAL_SE_NON_NOや範囲外はnull）
	private AudioClip GetSeClip(int no)
	{
		// GLOBAL_SE_NON_NO (-1) and numbers past the array give null, which callers treat as
		// nothing to play.
		if ((no < 0) || (no >= m_seClip.Length))
			return null;
		return m_seClip[no];
	}
	// 空きチャンネル（なければ-1）
	private int GetFreeChannel()
	{
		for (int i = 0; i < m_seSource.Length; i++)
		{
			if (!m_seSource[i].isPlaying)
				return i;
		}
		return -1;
	}
	// チャンネルで再生
	private void PlayChannel(int channel, AudioClip clip, bool loop)
	{
		AudioSource source = m_seSource[channel];
		// Stopping before the clip is swapped ends whatever this channel played.
		source.Stop();
		source.clip = clip;
		source.loop = loop;
		source.volume = m_seVolume;
		source.Play();
	}

	// ----------------------------------------
	// 更新

	void Update()
	{
		// Ads are updated every frame, before the fade step.
		if (m_ad != null)
			m_ad.Update();

		// BGMフェード
		if (m_bgmFadeTimer > 0.0f)
		{
			m_bgmFadeTimer -= Time.deltaTime;
			if (m_bgmFadeTimer > 0.0f)
			{
				// Linear fade: with vol 1 and one 1/30 s frame, the timer is 0.4667 and the volume
				// 0.933; after 15 frames it reaches zero.
				m_bgmSource.volume = m_bgmVolume * m_bgmFadeTimer / BGM_FADE_TIME;
			}
			else
			{
				// The fade lowered the source's volume, so it is restored before the next piece
				// plays; m_nextBgmNo -1 means stay stopped.
				BGMStop();
				m_bgmSource.volume = m_bgmVolume;
				if (m_nextBgmNo >= 0)
					BGMPlay(m_nextBgmNo);
			}
		}
	}
}
