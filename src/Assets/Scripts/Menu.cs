/*
 * Runs the options menu: sound and frame-rate toggles, information pages, a hint window, and two
 * answer screens that are unlocked by an ad. MenuStart must be called with the owning ParentScene
 * before the buttons are used. It caches the sound and fps settings, so leaving through back or
 * title saves only if they changed. Button handlers set m_phase, and Update polls yes/no windows
 * and the ad, fallback banner and 40-second countdown, which end in SetAnswerKaihou. Callers read
 * GetReturn to learn how the menu was closed.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Menu : MonoBehaviour
{
    private const int AD_TIME_MAX = 40;

    /// <summary>
    /// Stays at NON while the menu is open; OnClick sets it when the menu is left.
    /// </summary>
    public enum MENU_RETURN
    {
        MENU_RETURN_NON,
        MENU_RETURN_RETURN,
        MENU_RETURN_TITLE,
        MENU_RETURN_RETRY,
    }

    /// <summary>
    /// Values are spaced so steps can be reached by arithmetic: the ad flow uses 10 to 13, and info
    /// page k uses 200 plus k.
    /// </summary>
    private enum MENU_PHASE : int
    {
        MENU_WAIT_PHASE = 0,        // 待ち

        MENU_AD_WAIT_PHASE = 10,        // 広告間待ち

        MENU_HELP_WAIT_PHASE = 100,     // ヒント広告ウィンドウ表示

        MENU_HELP_AD_WAIT_PHASE = MENU_HELP_WAIT_PHASE + 10,    // ヒント広告間表示待ち

        MENU_ANSWER_WAIT_PHASE = 300,   // 解答広告ウィンドウ表示

        MENU_INFO_WAIT_PHASE = 200,     // インフォ表示待ち
                                        // 以下インフォ数分
    }

    // オブジェクト
    public GameObject m_bg;
    public GameObject m_bgmVolume;
    public GameObject m_seVolume;
    public GameObject m_bgmVolumeNon;
    public GameObject m_seVolumeNon;
    public GameObject m_adBg;
    public GameObject m_answerBG;
    public GameObject m_answerContent;
    public GameObject m_hintBG;
    [SerializeField]
    private GameObject[] m_info;

    // ボタン
    public Button m_answerButton;
    public Button m_answerButton2;
    [SerializeField]
    private Button m_titleButton;

    [SerializeField]
    private Text m_adNum;
    [SerializeField]
    private Text[] m_infoText;
    [SerializeField]
    private Text m_fpsText;

    // 解答スクロール
    [SerializeField]
    private ScrollRect m_scrollRect;

    // ヒントはない時の表示
    public GameObject m_hint;
    public GameObject m_hintImg1;
    public GameObject m_hintImg2;
    public Text m_hintInfo;
    public Text m_hintTitle;
    public Text m_hintText;

    /// <summary>
    /// Settings as read in MenuStart or at the last save; SaveIfChanged compares the current
    /// GlobalData values against them.
    /// </summary>
    bool m_bgm;
    bool m_se;
    int m_fps;

    private MENU_RETURN m_ret;

    // メニューを開く画面データ
    private ParentScene m_scene;

    // 広告関係
    private float m_timer;
    /// <summary>
    /// 0 or 1, taken from buttons 10 and 11; it chooses which answer flag is checked and set.
    /// </summary>
    private int m_answerNo;

    // フェーズ
    private MENU_PHASE m_phase;

    public MENU_RETURN GetReturn() { return m_ret; }

    // Start is called before the first frame update
    void Start()
    {
        m_bg.SetActive(true);
        ParentScene.SetText("InfoText", "ST_MENU007");
        ParentScene.SetText("BGMText", "ST_MENU008");
        ParentScene.SetText("SEText", "ST_MENU009");
        ParentScene.SetText("TitleText", "ST_MAIN009");
        ParentScene.SetText("FpsText", "ST_MENU014");
        ParentScene.SetText("AnswerText", "ST_MENU020");
        ParentScene.SetText("AnswerText2", "ST_MENU021");
        // With the clear flag set, the second set of hint texts is used and the first hint image
        // is hidden; otherwise the reverse.
        if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR)) {
            ParentScene.SetText("MenuHintText", "ST_MENU024");
            ParentScene.SetText(m_hintInfo, "ST_MENU030");
            ParentScene.SetText(m_hintTitle, "ST_MENU031");
            ParentScene.SetText(m_hintText, "ST_MENU032");
            m_hintImg1.SetActive(false);
        } else {
            ParentScene.SetText("MenuHintText", "ST_MENU023");
            ParentScene.SetText(m_hintInfo, "ST_MENU027");
            ParentScene.SetText(m_hintTitle, "ST_MENU028");
            ParentScene.SetText(m_hintText, "ST_MENU029");
            m_hintImg2.SetActive(false);
        }
        m_bg.SetActive(false);
        m_adBg.SetActive(false);
        for(int i=0; i<m_info.Length; i++) {
            m_info[i].SetActive(false);
        }
        // Every info text except the last gets a key counted from 11 upward, so index 0 gives
        // "ST_MENU011" and index 2 gives "ST_MENU013"; the last text always gets "ST_MENU019".
        for(int i=0; i<m_infoText.Length-1; i++) {
            m_infoText[i].text = GlobalData.GetStringData("ST_MENU0" + (11 + i));
        }
        m_infoText[m_infoText.Length-1].text = GlobalData.GetStringData("ST_MENU019");
    }

    // 開く
    public void MenuStart(ParentScene scene, bool game)
    {
        // Inside a game, the hint button shows only while the matching clear flag for the current
        // stage of play is not set.
        if(game) {
            if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR)) {
                m_hint.SetActive(!GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG084_CLEAR2));
            } else {
                m_hint.SetActive(!GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG084_CLEAR));
            }
        } else {
            m_hint.SetActive(false);
        }
        m_scene = scene;

        m_ret = MENU_RETURN.MENU_RETURN_NON;

        // Only one answer button is usable at a time, chosen by the clear flag, and neither is
        // usable outside a game.
        m_answerButton.interactable = game && !GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR);
        m_answerButton2.interactable = game && GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR);
        m_titleButton.interactable = game;

        // 設定の初期化
        m_bgm = GlobalData.GetBGM();
        m_bgmVolume.SetActive(m_bgm);
        m_bgmVolumeNon.SetActive(!m_bgm);
        m_se = GlobalData.GetSE();
        m_seVolume.SetActive(m_se);
        m_seVolumeNon.SetActive(!m_se);
        // Fpsの初期化
        m_fps = GlobalData.GetFps();
        SetFpsText();

        // 背景表示
        m_bg.SetActive(true);
    }

    private void SetFpsText()
    {
        // Frame-rate settings 0 to 3 map to keys "ST_MENU015" to "ST_MENU018"; the current
        // GlobalData value is read, not m_fps.
        m_fpsText.text = GlobalData.GetStringData("ST_MENU0" + (15 + GlobalData.GetFps()));
    }

    private void StartSave()
    {
        // Refreshing the cached values after saving keeps SaveIfChanged from saving the same
        // settings again.
        m_scene.StartSaveData();
        m_bgm = GlobalData.GetBGM();
        m_se = GlobalData.GetSE();
        m_fps = GlobalData.GetFps();
    }

    // 解答解禁
    private void SetAnswerKaihou()
    {
        // Records answer m_answerNo as unlocked, saves, hides the ad overlay and opens the answer
        // screen.
        GlobalData.SetAnswerFlag(m_answerNo);
        StartSave();
        m_adBg.SetActive(false);
        m_phase = MENU_PHASE.MENU_WAIT_PHASE;
        AnswerStart();
        m_scene.BannerStart();
        m_scene.TopBannerStart();
    }

    // Update is called once per frame
    void Update()
    {
        switch(m_phase)
        {
            // 広告開始
            case MENU_PHASE.MENU_AD_WAIT_PHASE:
                // Runs for a single frame: it shows the ad overlay, starts the ad and moves on to
                // waiting.
                m_scene.BannerStop();
                m_adNum.text = "";
                m_adBg.SetActive(true);
                m_phase++;
                m_scene.StartAd();
                break;

            // 広告表示
            case MENU_PHASE.MENU_AD_WAIT_PHASE + 1:
                // A failed reward ad falls back to the game's own banner.
                if (m_scene.IsStopAd())
                {
                    if (m_scene.IsSuccessAd())
                    {
                        SetAnswerKaihou();
                    }
                    else
                    {
                        // 自広告
                        m_phase++;
                        m_scene.BannerStart();
                        m_scene.MyBannerStart();
                    }
                }
                break;

            // 自広告表示
            case MENU_PHASE.MENU_AD_WAIT_PHASE + 2:
                if (m_scene.IsMyBannerSuccess())
                {
                    m_timer = 0;
                    m_phase++;
                    m_adNum.text = "" + (AD_TIME_MAX - (int)m_timer);
                }
                else if (m_scene.IsMyBannerStop())
                {
                    m_scene.BannerStop();
                    m_scene.MyBannerStop();
                    m_scene.StartWindow(GlobalData.GetStringData("ST_MENU001"), 0);
                    m_adBg.SetActive(false);
                    m_phase = MENU_PHASE.MENU_WAIT_PHASE;
                }
                break;

            // 自広告表示中
            case MENU_PHASE.MENU_AD_WAIT_PHASE + 3:
                {
                    // Same countdown as the memo screen: the label shows 40 down to 0, and the
                    // answer unlocks once m_timer passes 41.
                    int oldsec = AD_TIME_MAX - (int)m_timer;
                    m_timer += Time.deltaTime;
                    int sec = AD_TIME_MAX - (int)m_timer;
                    // 1秒が経過したら
                    if (oldsec != sec)
                    {
                        // 0秒になったら終わり
                        if (sec < 0)
                        {
                            m_scene.BannerStop();
                            m_scene.MyBannerStop();
                            SetAnswerKaihou();
                        }
                        else
                        {
                            m_adNum.text = "" + sec;
                        }
                    }
                }
                break;

            case MENU_PHASE.MENU_ANSWER_WAIT_PHASE:
                // 0 goes to the ad flow and 1 cancels; any other value keeps polling next frame.
                int retA = m_scene.GetWindowSelectButton();
                if(retA == 0)
                {
                    // 解答広告ウィンドウ表示
                    m_phase = MENU_PHASE.MENU_AD_WAIT_PHASE;
                }else if(retA == 1)
                {
                    m_phase = MENU_PHASE.MENU_WAIT_PHASE;
                }
                break;

            case MENU_PHASE.MENU_HELP_WAIT_PHASE:
                int retH = m_scene.GetWindowSelectButton();
                // 0 opens the hint screen and 1 just returns to waiting; any other value keeps
                // polling.
                if(retH == 0) {
                    m_hintBG.SetActive(true);
                    m_phase = MENU_PHASE.MENU_WAIT_PHASE;
                } else if(retH == 1) {
                    m_phase = MENU_PHASE.MENU_WAIT_PHASE;
                }
                break;
        }
    }

    private void SaveIfChanged()
    {
        // Saves when any of the three settings differs from the cached value.
        if(m_bgm != GlobalData.GetBGM() ||
            m_se != GlobalData.GetSE() ||
            m_fps != GlobalData.GetFps()) {
            StartSave();
        }
    }

    // インフォーメーション++
    public void OnInfoClick()
    {
        // Info page k is shown in phase 200 plus k. With 3 pages, a click in phase 200 moves to
        // 201, hides page 0 and shows page 1; a click in phase 202 moves to 203, hides page 2 and
        // returns to waiting.
        if(m_phase >= MENU_PHASE.MENU_INFO_WAIT_PHASE &&
            m_phase < MENU_PHASE.MENU_INFO_WAIT_PHASE + m_info.Length) {
            m_scene.SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO);
            m_phase++;
            int n = m_phase - MENU_PHASE.MENU_INFO_WAIT_PHASE;
            m_info[n-1].SetActive(false);
            if(n >= m_info.Length) {
                m_phase = MENU_PHASE.MENU_WAIT_PHASE;
            } else {
                m_info[n].SetActive(true);
            }
        }
    }

    // ボタンが押された時の処理
    public void OnClick(int no)
    {
        // All buttons are ignored while a window, ad or info page is in progress.
        if(m_phase != MENU_PHASE.MENU_WAIT_PHASE) {
            return;
        }

        switch(no)
        {
            // 戻る
            case 0:
                m_scene.SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_CANCEL_NO);
                SaveIfChanged();
                m_ret = MENU_RETURN.MENU_RETURN_RETURN;
                m_bg.SetActive(false);
                break;

            // ツイッター
            case 3:
                m_scene.SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO);
                // Opens an external web page.
                Application.OpenURL("http://www.twitter.com/ExampleStudio");
                break;

            // インフォメーション
            case 4:
                m_scene.SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO);
                InfoStart(m_scene);
                break;

            // BGMボリューム
            case 5:
                {
                    bool flag = !GlobalData.GetBGM();
                    GlobalData.SetBGM(flag);
                    m_bgmVolume.SetActive(flag);
                    m_bgmVolumeNon.SetActive(!flag);
                    // The volume is set straight to 1 or 0 from the toggled flag.
                    m_scene.SetBGMVolume(flag ? 1 : 0);
                    m_scene.SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO);
                }
                break;

            // SEボリューム
            case 6:
                {
                    bool flag = !GlobalData.GetSE();
                    GlobalData.SetSE(flag);
                    m_seVolume.SetActive(flag);
                    m_seVolumeNon.SetActive(!flag);
                    m_scene.SetSEVolume(flag ? 1 : 0);
                    m_scene.SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO);
                }
                break;

            // タイトルへ
            case 7:
                // Requires the menu to have been opened from a GameMainScene, because m_scene is
                // cast to it below.
                SaveIfChanged();
                m_ret = MENU_RETURN.MENU_RETURN_TITLE;
                m_bg.SetActive(false);
                ((GameMainScene)m_scene).ToTitle();
                break;

            // Fps
            case 9:
                {
                    // Cycles through the settings 0, 1, 2, 3, then back to 0.
                    int fps = GlobalData.GetFps() + 1;
                    if (fps >= 4) fps = 0;
                    m_scene.SetFps(fps);
                    SetFpsText();
                    m_scene.SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO);
                }
                break;

            // 解答A・B
            case 10:
            case 11:
                m_answerNo = no - 10;
                m_scene.SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO);
                // An answer that is already unlocked opens at once; otherwise a yes/no window
                // leads into the ad flow.
                if (GlobalData.IsAnswerFlag(m_answerNo))
                {
                    AnswerStart();
                }
                else
                {
                    m_phase = MENU_PHASE.MENU_ANSWER_WAIT_PHASE;
                    m_scene.StartYNWindow(GlobalData.GetStringData("ST_MENU003"));
                }
                break;

            case 12:
                m_scene.SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO);
                // Update polls the hint window in this phase.
                m_phase = MENU_PHASE.MENU_HELP_WAIT_PHASE;
                if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR)) {
                    m_scene.StartYNWindow(GlobalData.GetStringData("ST_MENU026"));
                } else {
                    m_scene.StartYNWindow(GlobalData.GetStringData("ST_MENU025"));
                }
                break;
        }
    }

    public void Usokoukoku()
    {
        m_scene.SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO);
        // Opens an external web page, passing AliLanguage.GetLanguageName() as the la query
        // parameter.
        Application.OpenURL("https://www.studio.example/Escape102/NG/?la=" + AliLanguage.GetLanguageName());
    }

    // 解答を始める
    private void AnswerStart()
    {
        m_answerBG.SetActive(true);
        // Answer 0 is handed to the GameMainScene; answer 1 is the scrolling content, reset to the
        // top.
        if (m_answerNo == 0)
        {
            ((GameMainScene)m_scene).AnswerStart();
        }
        else
        {
            // In a ScrollRect, a vertical normalized position of 1 is the top.
            m_scrollRect.verticalNormalizedPosition = 1;
        }
    }

    // 情報画面を開く
    public void InfoStart(ParentScene scene)
    {
        // Can be called without MenuStart, so it sets m_scene itself; page 0 is shown, and
        // OnInfoClick moves through the rest.
        m_scene = scene;

        // フェーズ変更
        m_phase = MENU_PHASE.MENU_INFO_WAIT_PHASE;
        m_info[0].SetActive(true);
    }

    // ヒント戻る
    public void OnHintBack()
    {
        m_scene.CancelSePlay();
        m_hintBG.SetActive(false);
    }

    // 解答を戻る
    public void OnAnswerBack()
    {
        m_scene.CancelSePlay();
        m_answerBG.SetActive(false);
    }

    public void OnAnswerTop()
    {
        m_scene.KetteiSePlay();
        m_scrollRect.verticalNormalizedPosition = 1;
    }

    public void SetAnswerContent(Transform child)
    {
        // Passing false keeps the child's local layout values instead of its world position.
        child.SetParent(m_answerContent.transform, false);
    }

    public void DestroyAnswerContent()
    {
        // Iterates from the last child; Destroy takes effect at the end of the frame, so the
        // children still count in childCount until then.
        for (int i = m_answerContent.transform.childCount - 1; i >= 0 ; i--)
        {
            Destroy(m_answerContent.transform.GetChild(i).gameObject);
        }
    }
}
