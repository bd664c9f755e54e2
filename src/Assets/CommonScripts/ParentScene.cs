/*
 * Base MonoBehaviour for scenes. Start finds shared scene objects by name, and the other methods
 * forward fade, banner, ad, audio, scene-change and dialog requests to them. When an object was
 * not found, a method does nothing or returns a fixed default. If any lookup in Start throws, the
 * window, fade and main-scene references are cleared, but a banner already found stays set. Save
 * data goes through an AliFile that CheckLoadData polls. ScriptInit registers methods here as
 * numbered AliScript callbacks, and Update fires the delayed sound that ScriptStartSe schedules
 * and polls the yes/no answer that PleaseReview waits for.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// シーン切り替え関連共通処理
/// </summary>
public class ParentScene : MonoBehaviour
{
	// プラットフォーム
	public enum ALI_PLATFORM
	{
		ALI_PLATFORM_UNKNOWN,
		ALI_PLATFORM_WINDOWS,
		ALI_PLATFORM_ANDROID,
		ALI_PLATFORM_IOS
	};
	// プラットフォーム
	public const ALI_PLATFORM g_Platform = ALI_PLATFORM.ALI_PLATFORM_ANDROID;

	// AFURIDのユニット名
	public const string HTML_ID = "Escape102";

	// デバッグフラグ
	private const bool m_debug = false;
	// フリーフラグ
	private const bool m_free = true;
	// Googleフラグ
	private const bool m_google = true;
	// レビュー
	private const bool m_review = true;

	// BGMの番号
	public enum BGM_NO
	{
		BGM_TITLE,	// タイトル
	}

	// スクリプトSE時間
	private int m_scriptSeNo = -1;
	/// <summary>
	/// Seconds left before the sound stored in m_scriptSeNo plays. Update counts this down only
	/// while m_scriptSeNo is 0 or more, and -1 means nothing is pending.
	/// </summary>
	private float m_scriptSeTimer = 0.0f;
	// スクリプトスキップ中（Se持ち）
	protected bool m_scriptSkip = false;
	// レビュー遷移チェック
	protected bool m_reviewCheck = false;

	// 黒幕
	protected BOMatScript m_bo;
	// メインシーン
	protected MainSceneClass	m_main_scene;
	// ウインドウ処理
	protected PurposeWindow		m_purposeWindow;
	// ファイル
	protected AliFile			m_file;
	// バナー
	protected MyBanner			m_myBanner;

	// 黒幕初期化
	protected void BWIn(float timer = 0.5f)
	{
		// Each fade wrapper does nothing when Start could not find the fade object.
		if (m_bo != null)
			m_bo.In(timer);
	}
	// 黒幕初期化
	protected void BlackOut(float timer = 0.5f)
	{
		if (m_bo != null)
			m_bo.BlackOut(timer);
	}
	// 黒幕初期化
	protected void WhiteOut(float timer = 0.5f)
	{
		if (m_bo != null)
			m_bo.WhiteOut(timer);
	}
	// 黒幕がNONE状態かどうか
	public bool IsBWOIEnd()
	{
		// Without a fade object there is nothing to wait for, so a caller polling this sees the
		// fade as finished.
		if (m_bo != null)
			return m_bo.IsEnd();
		return true;
	}

	// Google審査中
	public static bool IsReview()
	{
		// m_debug is a false constant, so this early return is never taken and the result is
		// m_review, which is true here. ScriptCheckGoogle relies on this value.
		if (m_debug) {
			return false;
		}

		return m_review;
	}

	// AD初期化
	protected void AdInit()
	{
		// Passes the ID strings and the fixed flags to the main scene's ad setup, then calls
		// SetRelease on it. With no main scene, no ads are set up.
		if (m_main_scene != null)
		{
			string ID = "YOUR_AD_ID";
			string strApplicationID = "YOUR_ADMOB_APP_ID";
			string strRewardAdUnitID = "YOUR_REWARD_AD_UNIT_ID";
			string strInterstitialAdUnitID = "YOUR_INTERSTITIAL_AD_UNIT_ID";

			string strHeyzapPublisherID = "YOUR_HEYZAP_PUBLISHER_ID";
			string strHeyzapAppId = "YOUR_HEYZAP_APP_ID";
			m_main_scene.AdInit(true, ID, strHeyzapPublisherID, strHeyzapAppId, string.Empty, string.Empty, false, false,
								strApplicationID, strRewardAdUnitID, strInterstitialAdUnitID);
			m_main_scene.SetRelease();
		}
	}
	// バナー起動
	public void BannerStart()
	{
		if (m_main_scene != null)
			m_main_scene.BannerStart();
	}
	// バナー起動
	public void TopBannerStart()
	{
		if (m_main_scene != null)
			m_main_scene.TopBannerStart();
	}
	// バナー止めて終了
	public void BannerStop()
	{
		if (m_main_scene != null)
			m_main_scene.BannerStop();
	}
	// バナー起動
	public void MyBannerStart()
	{
		if (m_myBanner != null) {
			m_myBanner.BannerStart(HTML_ID, true, false);
		}
	}
	// バナー終了開始
	public void MyBannerStop()
	{
		if (m_myBanner != null) {
			m_myBanner.BannerStop();
		}
	}
	// バナー終了しているかどうか
	public bool IsMyBannerStop()
	{
		if (m_myBanner != null) {
			return m_myBanner.IsStop();
		}
		// With no banner this reports false, while IsMyBannerSuccess reports true in the same
		// case.
		return false;
	}
	// 成功しているかどうか？
	public bool IsMyBannerSuccess()
	{
		if (m_myBanner != null) {
			return m_myBanner.IsSuccess();
		}
		// A missing banner counts as success.
		return true;
	}

	// 広告処理開始
	public void StartAd()
	{
		if (m_main_scene != null)
			m_main_scene.StartAd();
	}
	// 広告処理終わったかどうか？
	public bool IsStopAd()
	{
		if (m_main_scene != null)
			return m_main_scene.IsStopAd();
		// With no main scene the ad is reported as stopped, and below as successful, so callers
		// polling for the end of an ad move on.
		return true;
	}
	// 広告成功しているかどうか？
	public bool IsSuccessAd()
	{
		if (m_main_scene != null)
			return m_main_scene.IsSuccessAd();
		return true;
	}

	// 次へ進む
	protected void NextScene(SCENE_NO scene)
	{
		// GetSceneString turns the enum into a scene name. A value with no case there gives an
		// empty string.
		if (m_main_scene != null)
			m_main_scene.NextScene(GetSceneString(scene));
	}

	// ロード可視不可視
	protected void SetLoadingVisible(bool visible)
	{
		if (m_main_scene != null)
			m_main_scene.SetLoadingVisible(visible);
	}

	// BGM再生中かどうか？
	public bool IsBGMPlay()
	{
		if (m_main_scene != null)
			return m_main_scene.IsBGMPlay();
		return false;
	}
	// デバッグテキストセット
	public void SetDebugText(string text)
	{
		if (m_main_scene != null)
			m_main_scene.SetDebugText(text);
	}
	// BGM ストリーム再生
	public void BGMPlay(int no)
	{
		if (m_main_scene != null)
			m_main_scene.BGMPlay(no);
	}
	// BGM ストリーム再生
	public void BGMPlay(AudioClip clip)
	{
		if (m_main_scene != null)
			m_main_scene.BGMPlay(clip);
	}
	// BGM停止
	public void BGMStop()
	{
		if (m_main_scene != null)
			m_main_scene.BGMStop();
	}
	// BGM 一時停止
	public void BGMPause(bool pause)
	{
		if (m_main_scene != null)
			m_main_scene.BGMPause(pause);
	}
	// BGM ボリュームセット
	public void SetBGMVolume(float vol)
	{
		if (m_main_scene != null)
			m_main_scene.SetBGMVolume(vol);
	}

	// 指定SEが再生中かどうか
	public bool IsSePlay(int no)
	{
		if (m_main_scene != null)
			return m_main_scene.IsSePlay(no);
		return false;
	}
	// しゅうりょうしてないSEがあるかどうか
	public bool IsAllSePlay()
	{
		if (m_main_scene != null)
			return m_main_scene.IsAllSePlay();
		return false;
	}
	// SE 再生
	public void SEPlay(int no, AudioClip clip)
	{
		if (m_main_scene != null)
			m_main_scene.SEPlay(no, clip);
	}
	// SE 再生
	public void SEPlay(int no, GLOBAL_SE_DEFINE seNo)
	{
		if (m_main_scene != null)
			m_main_scene.SEPlay(no, (int)seNo);
	}
	// SE 再生
	public bool SEPlay(AudioClip clip)
	{
		if (m_main_scene != null)
			return m_main_scene.SEPlay(clip);
		return false;
	}
	// SE 再生
	public bool SEPlay(GLOBAL_SE_DEFINE seNo)
	{
		if (m_main_scene != null)
			return m_main_scene.SEPlay((int)seNo);
		return false;
	}
	// SE 再生
	public bool SEPlay(GLOBAL_SE_DEFINE seNo, bool loop)
	{
		if (m_main_scene != null)
			return m_main_scene.SEPlay((int)seNo, loop);
		return false;
	}

	// SE番号取得
	public int GetSeNo()
	{
		if (m_main_scene != null)
			return m_main_scene.GetSeNo();
		return -1;
	}

	// SE 全ループ停止
	public void SeAllLoopStop()
	{
		if (m_main_scene != null)
			m_main_scene.SeAllLoopStop();
	}

	// キャンセルSEを再生
	public void CancelSePlay()
	{
		SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_CANCEL_NO);
	}
	// 確定SEを再生
	public void KetteiSePlay()
	{
		SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO);
	}
	// カーソルSEを再生
	public void CursorSePlay()
	{
		SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_CURSOR_NO);
	}

	// BGM再生（フェードアウト→Play）
	public void BGMFadePlay(BGM_NO no)
	{
		BGMFadePlay((int)no);
	}
	// BGM再生（フェードアウト→Play）
	public void BGMFadePlay(int no)
	{
		if (m_main_scene != null)
		{
			// Skips the fade when the requested track is already current, so asking again for the
			// playing BGM does not restart it.
			if (m_main_scene.GetBgmNo() != no)
				m_main_scene.BGMFadePlay(no);
		}
	}
	// BGM停止（フェードアウト→Stop）
	public void BGMFadeStop()
	{
		if (m_main_scene != null)
			m_main_scene.BGMFadeStop();
	}

	// SE ボリュームセット
	public void SetSEVolume(float vol)
	{
		if (m_main_scene != null)
			m_main_scene.SetSEVolume(vol);
	}

	// Windowがクリックされた時のSE再生
	public void PurposeWindowSePlay(int no)
	{
		if (no == 0)
			SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO);
		else
			SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_CANCEL_NO);
	}

	// リフレッシュレートセット
	public void SetFps(int fps)
	{
		// Clamps the level to 0..3, stores it in GlobalData and sets vSyncCount to level+1. For
		// example, level 1 gives vSyncCount 2, which is about 30 fps on a 60 Hz display, and level
		// 3 gives 4, about 15 fps.
		if (fps < 0)
			fps = 0;
		else if (fps > 3)
			fps = 3;
		GlobalData.SetFps(fps);
		QualitySettings.vSyncCount = fps + 1;
	}

	// データロード
	protected void StartLoadData()
	{
		// Each call makes a new AliFile and starts reading save.bin. CheckLoadData then polls this
		// same instance, so it must not be called before this.
		m_file = new AliFile();
		m_file.LoadFileData("save.bin");
	}
	// データロードセーブ
	public void StartSaveData()
	{
		// This also replaces m_file, so a save started while a load is still being polled replaces
		// the object that CheckLoadData reads.
		m_file = new AliFile();
		m_file.SaveFileData("save.bin", GlobalData.GetSaveBin());
	}
	// データロードLoad
	protected int CheckLoadData()
	{
		// Returns 0 while reading. Returns 1 when reading ends with no data, leaving the current
		// data in place, or with data that was applied to GlobalData. Returns -1 when bytes came
		// back but SaveDataFromByte could not build a SaveData from them.
		if (m_file.IsEnd())
		{			
			byte[] bin = m_file.GetData();
			if (bin == null)
			{
				// ロードデータなしだったら初期データセット
				return 1;
			}
			SaveData saveData = SaveData.SaveDataFromByte(bin);
			if (saveData == null)
			{
				return -1;
			}
			GlobalData.SetSaveData(saveData);
			return 1;
		}
		return 0;
	}

	// ----------------------------------------
	// 初期化

	protected void Start()
	{
		try
		{
			// バナー見つける(540×960)
			m_myBanner = GameObject.Find("MyBannerCanvas").GetComponent<MyBanner>();
			m_myBanner.InitPos(540,960);

			// 黒幕
			m_bo = GameObject.Find("BOMat").GetComponent<BOMatScript>();

			// メインシーン
			m_main_scene = GameObject.Find("MainSceneCamera").GetComponent<MainSceneClass>();

			// ウインドウ生成
			m_purposeWindow = GameObject.Find("PurposeWindow").GetComponent<PurposeWindow>();
			// サウンドコールバック
			m_purposeWindow.SetSePlay(PurposeWindowSePlay);
		}
		catch (System.Exception)
		{
			// After any failed lookup these three stay null, so the wrappers fall back to their
			// defaults. m_myBanner keeps whatever was assigned before the failure.
			m_purposeWindow = null;
			m_bo = null;
			m_main_scene = null;
		}
	}

	// ウインドウ出す
	public void StartWindow(string text, int buttonNum = 0, string[] buttonText = null)
	{
		if (m_purposeWindow != null)
			m_purposeWindow.StartWindow(text, buttonNum, buttonText);
	}
	// ウインドウ出す
	public void StartYNWindow(string text)
	{
		// The yes text is button 0 and the no text is button 1. The review check in Update reads 0
		// as yes.
		StartWindow(text, 2, new string[2] {GlobalData.GetStringData("ST_YES"), GlobalData.GetStringData("ST_NO")});
	}
	// 押されたボタンを取得
	public int GetWindowSelectButton()
	{
		if (m_purposeWindow != null)
			return m_purposeWindow.GetWindowSelectButton();
		// Without a window this returns 1, which Update's review check takes as the second button,
		// so the check ends.
		return 1;
	}

	// 更新
	protected void Update()
	{
		// A scheduled sound plays on the first frame its timer goes below zero. For example, a 250
		// ms delay becomes 0.25 and fires after about a quarter second of frames, then the number
		// is reset to -1.
		if (m_scriptSeNo >= 0)
		{
			m_scriptSeTimer -= Time.deltaTime;
			if (m_scriptSeTimer < 0.0f)
			{
				SEPlay((GLOBAL_SE_DEFINE)m_scriptSeNo);
				m_scriptSeNo = -1;
			}
		}
		// PleaseReview sets this flag, and it is polled every frame. An answer of 0 opens the
		// store page and ends the check, 1 only ends it, and any other value keeps waiting.
		if (m_reviewCheck)
		{
			int button = GetWindowSelectButton();
			if (button == 0)
			{
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.ValtaNor.Escape102");
				m_reviewCheck = false;
			}
			else if (button == 1)
			{
				m_reviewCheck = false;
			}
		}
	}

	// シーン文字列取得
	private string GetSceneString(SCENE_NO scene)
	{
		switch (scene)
		{
		case SCENE_NO.BOOT_SCENE_ID: return "BootScene";
		case SCENE_NO.TITLE_SCENE_ID: return "TitleScene";
		case SCENE_NO.GAME_MAIN_SCENE_ID: return "GameMainScene";
		case SCENE_NO.RANKING_SCENE_ID: return "RankingScene";
		case SCENE_NO.CREDIT_SCENE_ID: return "CreditScene";
		case SCENE_NO.HELP_SCENE_ID: return "HelpScene";
		}

		// A scene number without a case yields an empty name.
		return string.Empty;
	}

	// ----------------------------------------
	// スクリプト

	// 文字列セット（文字列）
	public static void SetText(string nodeName, string textId)
	{
		// GameObject.Find returns null when no active object has this name, and the chained
		// GetComponent call then throws.
		UnityEngine.UI.Text text = GameObject.Find(nodeName).GetComponent<UnityEngine.UI.Text>();
		SetText(text, textId);
	}
	// 文字列セット（文字列）
	public static void SetText(UnityEngine.UI.Text text, string textId)
	{
		text.text = GlobalData.GetStringData(textId);
	}

	// アドベンチャースクリプト初期化
	protected void ScriptInit(AliScript script)
	{
		// オブジェクト
		// 順序変更
		script.SetFunction(ScriptCharaOrderFunc, 1, script);
		// アニメ
		script.SetFunction(ScriptCharaAnimFunc, 2, script);
		// アニメチェック
		script.SetFunction(ScriptCheckAnimFunc, 5, script);
		// シーン変更
		script.SetFunction(ScriptChangeSceneFunc, 6, script);
		// BGMStart
		script.SetFunction(ScriptStartBGM, 14, script);
		// BGMStop
		script.SetFunction(ScriptStopBGM, 15, script);
		// SEStart
		script.SetFunction(ScriptStartSe, 16, script);
		// 言語SwitaCh
		script.SetFunction(ScriptCheckLanguageJp, 17, script);
		// Google
		script.SetFunction(ScriptCheckGoogle, 18, script);
		// Google
		script.SetFunction(PleaseReview, 20, script);

		// BWOIノードセット
		script.SetBwoiNode(m_bo);
		// SEコールバック
		script.SetSeFunc(ScriptSePlay);
		// Drops any delayed sound still pending from an earlier script.
		m_scriptSeNo = -1;
	}

	// 条件チェック(ここはsetDataが違うので再セット）
	public int CheckScriptCond(object setData, object scliptData)
	{
		// Turns the bool result into the 1/0 form. setData must be an AliScript.ConditonFuncData,
		// or the cast throws.
		if (_CheckScriptCond((AliScript.ConditonFuncData)setData, scliptData))
			return 1;
		return 0;
	}
	public bool _CheckScriptCond(AliScript.ConditonFuncData setData, object scliptData, bool checkNext = false)
	{
		int fid = setData.f;
		int num = setData.n;
		int cond = setData.c;
		// Only condition id 1000 is handled here, and every other id gives false. When checkNext
		// is set, id 1000 passes without being evaluated.
		if (fid == 1000)
		{
			if (checkNext) return true;	// チェックはしない

			int val = -1;
			// The compared value is 0 in a GameMainScene and -1 in any other scene. For example,
			// n=0 with the EQ code is true only in GameMainScene.
			if (this is GameMainScene) val = 0;
			
			return IsCond(val, num, cond);
		}
		return false;
	}

	// 条件値
	public bool IsCond(int a, int b, int cond)
	{
		// a is the left operand, so ABOVE means a > b. Any unknown code gives false.
		switch ((AliScript.ADV_CONDITON)cond)
		{
		case AliScript.ADV_CONDITON.ADV_CONDITION_EQ:		return (a == b);
		case AliScript.ADV_CONDITON.ADV_CONDITION_NOT_EQ:	return (a != b);
		case AliScript.ADV_CONDITON.ADV_CONDITION_ABOVE:	return (a > b);
		case AliScript.ADV_CONDITON.ADV_CONDITION_ABOVE_EQ:	return (a >= b);
		case AliScript.ADV_CONDITON.ADV_CONDITION_BELOW:	return (a < b);
		case AliScript.ADV_CONDITON.ADV_CONDITION_BELOW_EQ:	return (a <= b);
		}
		return false;
	}

	// オブジェクト順序変更
	public int ScriptCharaOrderFunc(System.Object setData, System.Object scliptData)
	{
		// setData is an int array whose first entry is the character index. The handler always
		// lets the script continue.
		int[] data = (int[])setData;
		int no = data[0];
		((AliScript)scliptData).ChangeCharaOrder(no);
		return (int)AliScript.ALI_SCRIPT_FUNCTION_RETURN.ADV_FUNCTION_RETURN_CONTINUE;
	}
	// アニメキャラアニメ変更
	public int ScriptCharaAnimFunc(System.Object setData, System.Object scliptData)
	{
		int[] data = (int[])setData;
		int no = data[0];
		int anim = data[1];

		AliScriptChara chara = ((AliScript)scliptData).GetCharaData(no);
		chara.SetAnim(anim);

		return (int)AliScript.ALI_SCRIPT_FUNCTION_RETURN.ADV_FUNCTION_RETURN_CONTINUE;
	}
	// アニメキャラアニメチェック
	public int ScriptCheckAnimFunc(System.Object setData, System.Object scliptData)
	{
		int[] data = (int[])setData;
		int no = data[0];
		int anim = data[1];

		AliScriptChara chara = ((AliScript)scliptData).GetCharaData(no);
		// Returns the STOP code when CheckAnim is true for this character and animation, and
		// CONTINUE otherwise.
		if (chara.CheckAnim(anim))
			return (int)AliScript.ALI_SCRIPT_FUNCTION_RETURN.ADV_FUNCTION_RETURN_STOP;

		return (int)AliScript.ALI_SCRIPT_FUNCTION_RETURN.ADV_FUNCTION_RETURN_CONTINUE;
	}

	// シーン変更
	public virtual int ScriptChangeSceneFunc(System.Object setData, System.Object scliptData)
	{
		// The base version does nothing and continues. A subclass can override it to act on the
		// scene command.
		return (int)AliScript.ALI_SCRIPT_FUNCTION_RETURN.ADV_FUNCTION_RETURN_CONTINUE;
	}

	// SE再生
	public int ScriptStartSe(System.Object setData, System.Object scliptData)
	{
		int[] data = (int[])setData;
		// With two entries, the second is a delay in milliseconds. For example, {3, 500} stores
		// sound 3 and 0.5 s for Update to fire, and a second delayed request before it fires
		// replaces it. With one entry the sound plays at once.
		if (data.Length > 1)
		{
			m_scriptSeNo = data[0];
			m_scriptSeTimer = data[1] / 1000.0f;
		}
		else
			SEPlay((GLOBAL_SE_DEFINE)data[0]);
		return (int)AliScript.ALI_SCRIPT_FUNCTION_RETURN.ADV_FUNCTION_RETURN_CONTINUE;
	}

	// BGM再生
	public int ScriptStartBGM(System.Object setData, System.Object scliptData)
	{
		int[] data = (int[])setData;
		// BGMFadePlay casts the BGM_NO back to int, so the script's raw number reaches the main
		// scene unchanged.
		BGMFadePlay((ParentScene.BGM_NO)data[0]);
		return (int)AliScript.ALI_SCRIPT_FUNCTION_RETURN.ADV_FUNCTION_RETURN_CONTINUE;
	}
	// BGM停止
	public int ScriptStopBGM(System.Object setData, System.Object scliptData)
	{
		BGMFadeStop();
		return (int)AliScript.ALI_SCRIPT_FUNCTION_RETURN.ADV_FUNCTION_RETURN_CONTINUE;
	}
	// 言語
	public int ScriptCheckLanguageJp(System.Object setData, System.Object scliptData)
	{
		int[] data = (int[])setData;
		// When the language is Japanese, the handler returns the script's own value data[0] in
		// place of CONTINUE. Other languages continue.
		if (AliLanguage.g_lang == AliLanguage.ALI_LANGUAGE.ALI_LANGUAGE_JA)
			return data[0];
		return (int)AliScript.ALI_SCRIPT_FUNCTION_RETURN.ADV_FUNCTION_RETURN_CONTINUE;
	}
	// Google
	public int ScriptCheckGoogle(System.Object setData, System.Object scliptData)
	{
		int[] data = (int[])setData;
		// Returns data[0] when not in review mode or when the special flag is set. Because
		// IsReview returns true here, only the flag decides.
		if (!IsReview() || GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_SCRIPT_SP_001))
			{
			return data[0];
		}
		return (int)AliScript.ALI_SCRIPT_FUNCTION_RETURN.ADV_FUNCTION_RETURN_CONTINUE;
	}
	// レビュー依頼
	public int PleaseReview(System.Object setData, System.Object scliptData)
	{
		// The flag is set before the yes/no window opens, so Update starts polling the answer. The
		// handler itself continues at once.
		m_reviewCheck = true;
		StartYNWindow(GlobalData.GetStringData("ST_GAME001"));
		return (int)AliScript.ALI_SCRIPT_FUNCTION_RETURN.ADV_FUNCTION_RETURN_CONTINUE;
	}
	// SEPlay
	public int ScriptSePlay(System.Object setData, System.Object scliptData)
	{
		// While m_scriptSkip is set, no sound plays. A text-skip event plays the page sound only
		// when its second entry is 0, and a button-select event plays the OK sound. Always returns
		// 0.
		if (m_scriptSkip)
			return 0;
		int[] data = (int[])setData;
		if (data[0] == AliScript.TEXT_SKIP_SE)
		{
			if (data[1] == 0)
				SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_PAGE_NO);
		}
		else
		{
			if (data[0] == AliScript.BUTTON_SELECT_SE)
				KetteiSePlay();
		}
		return 0;
	}
}
