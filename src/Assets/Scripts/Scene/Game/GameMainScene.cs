/*
 * Runs the main game screen as a phase machine that Update advances once per frame. Start
 * registers script callbacks and fills the labels. The init phases load the saved memo image and
 * an answer prefab at the same time, rebuild the item list and card count from progress flags, and
 * then either play an opening script or fade in. Scripts go through three phases (setup, wait for
 * load, wait for stop), then set a flag, request a save and return to waiting. StartGameSave and
 * StartMemoSave only raise flags, and Update runs a save once m_file is null or has ended.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AddressableAssets;
using static AliScript;
using static GlobalData;

public class GameMainScene : ParentScene
{
    /// <summary>
    /// Values are spaced so that middle steps are reached with m_phase++, such as INIT_PHASE + 1
    /// and + 2 or SCRIPT_WAIT_PHASE + 1 and + 2. A value with no case in Update makes the switch do
    /// nothing that frame.
    /// </summary>
    private enum GAME_PARENT_SCENE_PHASE
    {
        GAME_PARENT_SCENE_INIT_PHASE = 0,      //初期化フェーズ
        GAME_PARENT_SCENE_BI_WAIT_PHASE = 10,
        GAME_PARENT_SCENE_WAIT_PHASE = 100,
        GAME_PARENT_SCENE_END_ANIM_WAIT_PHASE = 200,
        GAME_PARENT_SCENE_ALL_END_ANIM_WAIT_PHASE = 250,
        GAME_PARENT_SCENE_END_BO_WAIT_PHASE = 300,
        GAME_PARENT_SCENE_RETRY_BO_WAIT_PHASE = 400,
        GAME_PARENT_SCENE_NEXT_BO_WAIT_PHASE = 500,
        GAME_PARENT_SCENE_SCRIPT_WAIT_PHASE = 600
    }
    /// <summary>
    /// Read by the switch in Update every frame and by ToTitle to decide whether leaving is
    /// allowed.
    /// </summary>
    private GAME_PARENT_SCENE_PHASE m_phase;

    [SerializeField]
    private DetailWindow m_detailWindow = null;
    [SerializeField]
    private ItemList m_itemList = null;
    [SerializeField]
    private Menu m_menu = null;
    [SerializeField]
    private GameObject m_leftButton = null;
    [SerializeField]
    private GameObject m_rightButton = null;
    [SerializeField]
    private GameObject m_backButton = null;
    /// <summary>
    /// Start writes to indexes 0 to 2, so the array needs at least three entries.
    /// </summary>
    [SerializeField]
    private Text[] m_changeText = null;
    public AliScript m_script = null;
    /// <summary>
    /// Entry ii is registered with the script as character number ii + 1, and ScriptSetCharaAlpha
    /// maps back with data[0] - 1.
    /// </summary>
    public CeapChara[] m_chara = null;
    /// <summary>
    /// Entry ii is registered as background node 100 + ii each time a script starts.
    /// </summary>
    public GameObject[] m_scriptBg = null;
    public GameObject m_scriptClearBg = null;
    public Memo m_memo = null;
    public QuizData m_quiz = null;
    public GameObject m_clickNgObject = null;
    public Text m_infoText = null;
    public GameObject m_card = null;
    public Text m_cardNumText = null;
    public Animator m_bg101Anim = null;
    public GameObject m_scriptMaskBG = null;
    public Image m_scriptMask = null;
    public ScrollRect m_scrollRect = null;
    public Transform m_scrollContent = null;
    public GameObject m_hintButton = null;
    /// <summary>
    /// Assigned inside the Addressables completion callback. Init phase 1 waits until it is
    /// non-null, so it is set before the scene reaches the wait phase.
    /// </summary>
    private GameObject m_answerObject = null;
    /// <summary>
    /// Rebuilt from eleven flags during init and raised by AddCardNum. A value of 11 or more in the
    /// wait phase starts script 7.
    /// </summary>
    private int m_cardNum = 0;
    private ResourceRequest m_request = null;
    /// <summary>
    /// Stays at -1 until StartScript runs. It is used to build the script asset names and to pick
    /// the flag that is set when the script ends.
    /// </summary>
    private int m_scriptNo = -1;
    private GameObject m_quizObject = null;
    /// <summary>
    /// Deferred save requests, handled at the top of Update. Several calls made before Update
    /// handles them lead to a single save.
    /// </summary>
    private bool m_saveGameData = false;
    private bool m_saveMemoData = false;
    /// <summary>
    /// The integer value is what the item list and detail window store and what SetInfoText turns
    /// into a string key. Values after ITEM_ID_PATO are implicit (DENCHI is 4 and so on up to CARD
    /// at 31), so inserting a member shifts every later value.
    /// </summary>
    public enum ITEM_ID
    {
        ITEM_ID_NON = 0,
        ITEM_ID_BOOKA = 1,
        ITEM_ID_KUTUSHITA = 2,
        ITEM_ID_PATO = 3,
        ITEM_ID_DENCHI,
        ITEM_ID_ITA,
        ITEM_ID_BELL,
        ITEM_ID_TORINOSU,
        ITEM_ID_EGG,
        ITEM_ID_KEY1,
        ITEM_ID_KEY2,
        ITEM_ID_KEY3,
        ITEM_ID_KEY4,
        ITEM_ID_GAMEPAD,
        ITEM_ID_KOMUGI,
        ITEM_ID_KAKIMAZE,
        ITEM_ID_MENBOU,
        ITEM_ID_PENCHI,
        ITEM_ID_KANAGATA,
        ITEM_ID_CUKKI,
        ITEM_ID_CUKKI2,
        ITEM_ID_TOILETTEPAPAER,
        ITEM_ID_TAORU,
        ITEM_ID_NABE,
        ITEM_ID_NABE2,
        ITEM_ID_SHAMPU1,
        ITEM_ID_SHAMPU2,
        ITEM_ID_CUP1,
        ITEM_ID_CUP2,
        ITEM_ID_BOOKB,
        ITEM_ID_BOOKC,
        ITEM_ID_CARD,
    }
    /// <summary>
    /// Numbers are explicit, so each name keeps its value whatever order members are added in.
    /// </summary>
    public enum BG_ID
    {
        BG_ID_37 = 37,
        BG_ID_70 = 70,
        BG_ID_72 = 72,
        BG_ID_73 = 73,
        BG_ID_74 = 74,
        BG_ID_75 = 75,
        BG_ID_76 = 76,
        BG_ID_78 = 78,
        BG_ID_79 = 79,
        BG_ID_80 = 80,
        BG_ID_81 = 81,
        BG_ID_82 = 82,
        BG_ID_83 = 83,
        BG_ID_84 = 84,
        BG_ID_85 = 85,
        BG_ID_86 = 86,
    }
    /// <summary>
    /// Only marks the request. The actual StartSaveData call happens in a later Update, once no
    /// file operation is running.
    /// </summary>
    public void StartGameSave()
    {
        m_saveGameData = true;
    }
    public void StartMemoSave()
    {
        m_saveMemoData = true;
    }
    /// <summary>
    /// Declared with new, so it hides the base Start and calls it explicitly first. The numbers
    /// passed to SetFunction (19 and 21 to 24) are the IDs the script uses to reach these handlers.
    /// </summary>
    protected new void Start()
    {
        base.Start();
        ScriptInit(m_script);
        m_script.SetFunction(ScriptSetCharaAlpha, 19, m_script);
        m_script.SetFunction(ScriptStartMask, 21, m_script);
        m_script.SetFunction(ScriptCheckMask, 22, m_script);
        m_script.SetFunction(ScriptMaskOFF, 23, m_script);
        m_script.SetFunction(ScriptBGAnim, 24, m_script);
        SetText(m_changeText[0], "ST_GAME002");
        SetText(m_changeText[1], "ST_MENU004");
        SetText(m_changeText[2], "ST_MENU022");
        m_hintButton.SetActive(false);
        m_detailWindow.SetCloseSePlayFunc(CancelSePlay);
        // Setting the phase last makes the first Update begin the init sequence.
        m_phase = GAME_PARENT_SCENE_PHASE.GAME_PARENT_SCENE_INIT_PHASE;
    }
    public void MenuButtonClick()
    {
        KetteiSePlay();
        m_menu.MenuStart(this,true);
    }
    public void MemoButtonClick()
    {
        KetteiSePlay();
        m_memo.MemoStart();
    }
    /// <summary>
    /// The label is refreshed together with the counter. The 11-card check happens in the wait
    /// phase, not here.
    /// </summary>
    public void AddCardNum()
    {
        m_cardNum++;
        m_cardNumText.text = "" + m_cardNum;
    }
    /// <summary>
    /// Hides the base Update with new, and calls it after writing the scroll position to the debug
    /// text.
    /// </summary>
    protected new void Update()
    {
        SetDebugText(m_scrollRect.verticalNormalizedPosition + "");
        base.Update();
        // A save starts only when no file operation is pending. A game save takes priority, and a
        // pending memo save waits for a later frame.
        if ((m_file == null) || (m_file.IsEnd()))
        {
            if (m_saveGameData)
            {
                StartSaveData();
                m_saveGameData = false;
            }
            else if (m_saveMemoData)
            {
                // A new AliFile replaces m_file, and m_file.IsEnd() gates the check above, so
                // another save can't start until this write has ended.
                m_file = new AliFile();
                Color[] buffer = m_memo.GetBuffer();
                // Each pixel takes 3 bytes (r, g, b), and alpha is not stored. A channel of 0.5
                // becomes (byte)127.5 = 127, which reloads as 127/255 ≈ 0.498, so values can drift
                // slightly with each save and load.
                byte[] saveData = new byte[buffer.Length * 3];
                for (int ii = 0; ii < buffer.Length; ii++)
                {
                    saveData[ii * 3] = (byte)(255 * buffer[ii].r);
                    saveData[ii * 3 + 1] = (byte)(255 * buffer[ii].g);
                    saveData[ii * 3 + 2] = (byte)(255 * buffer[ii].b);
                }
                // The same file name is read back in the init phase.
                m_file.SaveFileData("memo0.bin", saveData);
                m_saveMemoData = false;
            }
        }
        switch (m_phase)
        {
            case GAME_PARENT_SCENE_PHASE.GAME_PARENT_SCENE_INIT_PHASE:
                // Runs once. It starts the memo load and the prefab instantiation, both of which
                // finish asynchronously, and moves on without waiting for them.
                BannerStart();
                TopBannerStart();
                m_quiz.SetScene(this);
                m_itemList.SetScene(this);
                m_detailWindow.SetScene(this);
                m_file = new AliFile();
                m_file.LoadFileData("memo0.bin");
                // Before clear, Answer1 is used and is given this scene and the scroll rect. After
                // clear, Answer2 is only parented. AnswerStart later looks for an Answer1
                // component on whichever object was stored.
                if (!IsFlag(FLAG_ID.FLAG_ID_CLEAR))
                {
                    Addressables.Instantiate<GameObject>("Answer1").Completed += (op) =>
                    {
                        GameObject answerObject = op.Result;
                        answerObject.transform.SetParent(m_scrollContent);
                        answerObject.GetComponent<Answer1>().SetClass(this, m_scrollRect);
                        m_answerObject = answerObject;
                    };
                }
                else
                {
                    Addressables.Instantiate<GameObject>("Answer2").Completed += (op) =>
                    {
                        GameObject answerObject = op.Result;
                        answerObject.transform.SetParent(m_scrollContent);
                        m_answerObject = answerObject;
                    };
                }
                m_phase++;
                break;
            case GAME_PARENT_SCENE_PHASE.GAME_PARENT_SCENE_INIT_PHASE + 1:
                // Both the file load and the prefab callback must be done, and they can finish in
                // either order.
                if (m_file.IsEnd() && (m_answerObject != null))
                {
                    byte[] loadData = m_file.GetData();
                    // A missing or short file leaves the memo buffer as it is. The data is applied
                    // only if it holds at least 3 bytes per pixel; for example, 100 pixels need at
                    // least 300 bytes, and any extra bytes are ignored.
                    if (loadData != null)
                    {
                        Color[] buffer = m_memo.GetBuffer();
                        if (loadData.Length >= (buffer.Length * 3))
                        {
                            for (int bb = 0; bb < buffer.Length; bb++)
                            {
                                buffer[bb].r = loadData[bb * 3] / 255f;
                                buffer[bb].g = loadData[bb * 3 + 1] / 255f;
                                buffer[bb].b = loadData[bb * 3 + 2] / 255f;
                            }
                            // Pushes the edited colours back into the memo.
                            m_memo.SetBuffer();
                        }
                    }
                    // Each item is in the list from the flag that gives it until the flag that
                    // uses it up. For example, KUTUSHITA is present once BG002_ITEM is set and
                    // until BG005_CLEAR is set.
                    m_cardNum = 0;
                    if (IsFlag(FLAG_ID.FLAG_ID_BG002_ITEM) && !IsFlag(FLAG_ID.FLAG_ID_BG005_CLEAR))
                    {
                        SetItemList(ITEM_ID.ITEM_ID_KUTUSHITA);
                    }
                    if (IsFlag(FLAG_ID.FLAG_ID_BG007_LEFT_ITEM) && !IsFlag(FLAG_ID.FLAG_ID_BG013_COW_CLEAR))
                    {
                        SetItemList(ITEM_ID.ITEM_ID_BELL);
                    }
                    // ITA and PENCHI both leave the list when KANAGATA_GET is set, and KANAGATA
                    // enters it at that same moment (see below).
                    if (IsFlag(FLAG_ID.FLAG_ID_BG007_RIGHT_ITEM) && !IsFlag(FLAG_ID.FLAG_ID_KANAGATA_GET))
                    {
                        SetItemList(ITEM_ID.ITEM_ID_ITA);
                    }
                    if (IsFlag(FLAG_ID.FLAG_ID_BG014_EGG_GET) && !IsFlag(FLAG_ID.FLAG_ID_BG042_EGG))
                    {
                        SetItemList(ITEM_ID.ITEM_ID_EGG);
                    }
                    if (IsFlag(FLAG_ID.FLAG_ID_BG018_ITEM) && !IsFlag(FLAG_ID.FLAG_ID_BG080_CLEAR))
                    {
                        SetItemList(ITEM_ID.ITEM_ID_TOILETTEPAPAER);
                    }
                    if (IsFlag(FLAG_ID.FLAG_ID_BG027_ITEM) && !IsFlag(FLAG_ID.FLAG_ID_BG062_CLEAR))
                    {
                        SetItemList(ITEM_ID.ITEM_ID_KEY1);
                    }
                    if (IsFlag(FLAG_ID.FLAG_ID_BG034_ITEM) && !IsFlag(FLAG_ID.FLAG_ID_BG053_CLEAR))
                    {
                        SetItemList(ITEM_ID.ITEM_ID_KEY2);
                    }
                    if (IsFlag(FLAG_ID.FLAG_ID_BG040_ITEM) && !IsFlag(FLAG_ID.FLAG_ID_BG042_KAKIMAZE))
                    {
                        SetItemList(ITEM_ID.ITEM_ID_KAKIMAZE);
                    }
                    if (IsFlag(FLAG_ID.FLAG_ID_BG043_ITEM) && !IsFlag(FLAG_ID.FLAG_ID_BG042_NOBASHI))
                    {
                        SetItemList(ITEM_ID.ITEM_ID_MENBOU);
                    }
                    if (IsFlag(FLAG_ID.FLAG_ID_BG046_ITEM) && !IsFlag(FLAG_ID.FLAG_ID_BG042_KOMUGI))
                    {
                        SetItemList(ITEM_ID.ITEM_ID_KOMUGI);
                    }
                    if (IsFlag(FLAG_ID.FLAG_ID_BG042_GET) && !IsFlag(FLAG_ID.FLAG_ID_BG047_CLEAR))
                    {
                        SetItemList(ITEM_ID.ITEM_ID_CUKKI);
                    }
                    if (IsFlag(FLAG_ID.FLAG_ID_BG047_ITEM) && !IsFlag(FLAG_ID.FLAG_ID_BG036_COOKIE))
                    {
                        SetItemList(ITEM_ID.ITEM_ID_CUKKI2);
                    }
                    if (IsFlag(FLAG_ID.FLAG_ID_BG048_ITEM) && !IsFlag(FLAG_ID.FLAG_ID_KANAGATA_GET))
                    {
                        SetItemList(ITEM_ID.ITEM_ID_PENCHI);
                    }
                    if (IsFlag(FLAG_ID.FLAG_ID_BG050_ITEM) && !IsFlag(FLAG_ID.FLAG_ID_BG057_CLEAR))
                    {
                        SetItemList(ITEM_ID.ITEM_ID_KEY4);
                    }
                    if (IsFlag(FLAG_ID.FLAG_ID_BG054_ITEM) && !IsFlag(FLAG_ID.FLAG_ID_BG072_CLEAR))
                    {
                        SetItemList(ITEM_ID.ITEM_ID_KEY3);
                    }
                    if (IsFlag(FLAG_ID.FLAG_ID_BG066_ITEM) && !IsFlag(FLAG_ID.FLAG_ID_BG014_BIRD_NEST_CLEAR))
                    {
                        SetItemList(ITEM_ID.ITEM_ID_TORINOSU);
                    }
                    if (IsFlag(FLAG_ID.FLAG_ID_BG070_ITEM) && !IsFlag(FLAG_ID.FLAG_ID_PATO_CLEAR))
                    {
                        SetItemList(ITEM_ID.ITEM_ID_DENCHI);
                    }
                    if (IsFlag(FLAG_ID.FLAG_ID_BG078_ITEM) && !IsFlag(FLAG_ID.FLAG_ID_BG015_GAME_PAD))
                    {
                        SetItemList(ITEM_ID.ITEM_ID_GAMEPAD);
                    }
                    if (IsFlag(FLAG_ID.FLAG_ID_BG083_ITEM) && !IsFlag(FLAG_ID.FLAG_ID_BG079_CLEAR))
                    {
                        SetItemList(ITEM_ID.ITEM_ID_CUP1);
                    }
                    if (IsFlag(FLAG_ID.FLAG_ID_BG067_ITEM) && !IsFlag(FLAG_ID.FLAG_ID_BG032_TAORU))
                    {
                        SetItemList(ITEM_ID.ITEM_ID_TAORU);
                    }
                    if (IsFlag(FLAG_ID.FLAG_ID_KANAGATA_GET) && !IsFlag(FLAG_ID.FLAG_ID_BG042_KANAGATA))
                    {
                        SetItemList(ITEM_ID.ITEM_ID_KANAGATA);
                    }
                    // When BG040_NABE is set, NABE leaves the list and NABE2 takes its place until
                    // BG045_CLEAR.
                    if (IsFlag(FLAG_ID.FLAG_ID_BG013_ITEM) && !IsFlag(FLAG_ID.FLAG_ID_BG040_NABE))
                    {
                        SetItemList(ITEM_ID.ITEM_ID_NABE);
                    }
                    if (IsFlag(FLAG_ID.FLAG_ID_BG040_NABE) && !IsFlag(FLAG_ID.FLAG_ID_BG045_CLEAR))
                    {
                        SetItemList(ITEM_ID.ITEM_ID_NABE2);
                    }
                    if (IsFlag(FLAG_ID.FLAG_ID_BG081_ITEM) && !IsFlag(FLAG_ID.FLAG_ID_BG076_SHAMP1))
                    {
                        SetItemList(ITEM_ID.ITEM_ID_SHAMPU1);
                    }
                    if (IsFlag(FLAG_ID.FLAG_ID_BG064_ITEM) && !IsFlag(FLAG_ID.FLAG_ID_BG076_SHAMP2))
                    {
                        SetItemList(ITEM_ID.ITEM_ID_SHAMPU2);
                    }
                    if (IsFlag(FLAG_ID.FLAG_ID_BG014_ITEM) && !IsFlag(FLAG_ID.FLAG_ID_BG085_CLEAR))
                    {
                        SetItemList(ITEM_ID.ITEM_ID_CUP2);
                    }
                    // Eleven separate flags each add one card, so this count reaches at most 11,
                    // which is exactly the wait-phase threshold for script 7.
                    if (IsFlag(FLAG_ID.FLAG_ID_BG005_ITEM))
                    {
                        m_cardNum++;
                    }
                    if (IsFlag(FLAG_ID.FLAG_ID_BG007_LEFT_ITEM2))
                    {
                        m_cardNum++;
                    }
                    if (IsFlag(FLAG_ID.FLAG_ID_BG026_ITEM))
                    {
                        m_cardNum++;
                    }
                    if (IsFlag(FLAG_ID.FLAG_ID_BG040_ITEM2))
                    {
                        m_cardNum++;
                    }
                    if (IsFlag(FLAG_ID.FLAG_ID_BG050_ITEM2))
                    {
                        m_cardNum++;
                    }
                    if (IsFlag(FLAG_ID.FLAG_ID_BG054_ITEM2))
                    {
                        m_cardNum++;
                    }
                    if (IsFlag(FLAG_ID.FLAG_ID_BG069_ITEM))
                    {
                        m_cardNum++;
                    }
                    if (IsFlag(FLAG_ID.FLAG_ID_BG072_ITEM))
                    {
                        m_cardNum++;
                    }
                    if (IsFlag(FLAG_ID.FLAG_ID_BG076_CARD))
                    {
                        m_cardNum++;
                    }
                    if (IsFlag(FLAG_ID.FLAG_ID_BG083_ITEM2))
                    {
                        m_cardNum++;
                    }
                    if (IsFlag(FLAG_ID.FLAG_ID_BG085_ITEM))
                    {
                        m_cardNum++;
                    }
                    // The card counter is visible only after the clear flag is set.
                    m_card.SetActive(IsFlag(FLAG_ID.FLAG_ID_CLEAR));
                    m_cardNumText.text = "" + m_cardNum;
                    m_phase++;
                }
                break;
            // On a first run, script 1 plays. After clear, script 6 plays once. Otherwise the
            // screen fades in over 0.5 and waits in BI_WAIT. The script paths skip this fade-in.
            case GAME_PARENT_SCENE_PHASE.GAME_PARENT_SCENE_INIT_PHASE + 2:
                SetLoadingVisible(false);
                ClickNG(false);
                if (!IsFlag(FLAG_ID.FLAG_ID_SCRIPT_001))
                {
                    StartScript(1);
                }
                else if (IsFlag(FLAG_ID.FLAG_ID_CLEAR) && !IsFlag(FLAG_ID.FLAG_ID_SCRIPT_SP_001))
                {
                    StartScript(6);
                }
                else
                {
                    BWIn(0.5f);
                    m_phase = GAME_PARENT_SCENE_PHASE.GAME_PARENT_SCENE_BI_WAIT_PHASE;
                }
                break;
            // Waits for the detail window to close before starting script 7. The SP_002 flag set
            // when that script ends stops it from repeating.
            case GAME_PARENT_SCENE_PHASE.GAME_PARENT_SCENE_WAIT_PHASE:
                if ((m_cardNum >= 11) && !IsDetailWindowOpen() && !IsFlag(FLAG_ID.FLAG_ID_SCRIPT_SP_002))
                {
                    StartScript(7);
                }
                break;
            // Moves to the idle wait phase once the fade-in finishes.
            case GAME_PARENT_SCENE_PHASE.GAME_PARENT_SCENE_BI_WAIT_PHASE:
                if (IsBWOIEnd())
                {
                    m_phase = GAME_PARENT_SCENE_PHASE.GAME_PARENT_SCENE_WAIT_PHASE;
                }
                break;
            // After the fade-out ends, the answer instance is released. If releasing through
            // Addressables throws, the object is destroyed directly instead.
            case GAME_PARENT_SCENE_PHASE.GAME_PARENT_SCENE_END_BO_WAIT_PHASE:
                if (IsBWOIEnd())
                {
                    try
                    {
                        Addressables.ReleaseInstance(m_answerObject);
                    }
                    catch (System.Exception)
                    {
                        Destroy(m_answerObject);
                    }
                    BannerStop();
                    SetLoadingVisible(true);
                    NextScene(SCENE_NO.TITLE_SCENE_ID);
                    // The phase becomes END_BO_WAIT_PHASE + 1, which has no case, so Update does
                    // nothing more while the title scene loads.
                    m_phase++;
                }
                break;
            case GAME_PARENT_SCENE_PHASE.GAME_PARENT_SCENE_SCRIPT_WAIT_PHASE:
                // Runs each time a script starts. It resets skip mode and the mask, and registers
                // the characters and backgrounds on the script again.
                m_scriptSkip = false;
                m_scriptMaskBG.SetActive(false);
                m_scriptMask.enabled = false;
                for (int ii = m_chara.Length - 1; ii >= 0; ii--)
                {
                    m_script.SetCharaData(ii + 1, m_chara[ii].gameObject);
                }
                for (int ii = 0; ii < m_scriptBg.Length; ii++)
                {
                    m_script.SetBgNode(100 + ii, m_scriptBg[ii]);
                }
                m_chara[0].SetVisible(false);
                m_script.GetComponent<Animator>().SetBool("Start", true);
                // Asset names come from the script number; for example, script 7 loads "adv7" and
                // "text7".
                m_script.SetScript("adv" + m_scriptNo, "text" + m_scriptNo);
                m_phase++;
                break;
            case GAME_PARENT_SCENE_PHASE.GAME_PARENT_SCENE_SCRIPT_WAIT_PHASE + 1:
                // Waits for the script assets to load, then hides the loading indicator and starts
                // playback.
                if (m_script.IsScriptLoad())
                {
                    SetLoadingVisible(false);
                    m_script.StartScript();
                    m_phase++;
                }
                break;
            case GAME_PARENT_SCENE_PHASE.GAME_PARENT_SCENE_SCRIPT_WAIT_PHASE + 2:
                // When the script stops, its number decides the flag to set. Script 8 sets
                // SCRIPT_002, and scripts 2 to 4 set SCRIPT_003 to SCRIPT_005.
                if (m_script.IsStop())
                {
                    m_script.GetComponent<Animator>().SetBool("Start", false);
                    if (m_scriptNo == 1)
                    {
                        SetFlag(FLAG_ID.FLAG_ID_SCRIPT_001);
                        m_menu.InfoStart(this);
                    }
                    else if (m_scriptNo == 8)
                    {
                        SetFlag(FLAG_ID.FLAG_ID_SCRIPT_002);
                    }
                    else if (m_scriptNo == 2)
                    {
                        SetFlag(FLAG_ID.FLAG_ID_SCRIPT_003);
                    }
                    else if (m_scriptNo == 3)
                    {
                        SetFlag(FLAG_ID.FLAG_ID_SCRIPT_004);
                    }
                    else if (m_scriptNo == 4)
                    {
                        SetFlag(FLAG_ID.FLAG_ID_SCRIPT_005);
                    }
                    else if (m_scriptNo == 5)
                    {
                        // Script 5 marks the game cleared and saves. The break skips the shared
                        // save and the return to the wait phase below, and sends the scene to
                        // END_BO_WAIT instead.
                        SetFlag(FLAG_ID.FLAG_ID_CLEAR);
                        StartGameSave();
                        m_phase = GAME_PARENT_SCENE_PHASE.GAME_PARENT_SCENE_END_BO_WAIT_PHASE;
                        break;
                    }
                    else if (m_scriptNo == 6)
                    {
                        SetFlag(FLAG_ID.FLAG_ID_SCRIPT_SP_001);
                    }
                    else if (m_scriptNo == 7)
                    {
                        SetFlag(FLAG_ID.FLAG_ID_SCRIPT_SP_002);
                    }
                    StartGameSave();
                    m_phase = GAME_PARENT_SCENE_PHASE.GAME_PARENT_SCENE_WAIT_PHASE;
                }
                else if (m_scriptSkip && !m_reviewCheck)
                {
                    m_script.TouchFunc();
                }
                break;
        }
    }
    /// <summary>
    /// Acts only in END_ANIM_WAIT or WAIT, so it is ignored during init, during scripts and once
    /// already leaving. After the first call the phase changes, so repeat calls do nothing.
    /// </summary>
    public void ToTitle()
    {
        if ((m_phase == GAME_PARENT_SCENE_PHASE.GAME_PARENT_SCENE_END_ANIM_WAIT_PHASE) || (m_phase == GAME_PARENT_SCENE_PHASE.GAME_PARENT_SCENE_WAIT_PHASE))
        {
            SeAllLoopStop();
            SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO);
            BlackOut(0.5f);
            m_phase = GAME_PARENT_SCENE_PHASE.GAME_PARENT_SCENE_END_BO_WAIT_PHASE;
        }
    }
    /// <summary>
    /// Returns false while the window's close animation is still running, so the caller can try
    /// again. On success, the info text shows the item's string.
    /// </summary>
    public bool StartDetailWindow(ITEM_ID itemId)
    {
        if (m_detailWindow.IsCloseAnim())
        {
            return false;
        }
        SetInfoText((int)itemId);
        m_detailWindow.StartWindow((int)itemId);
        return true;
    }
    public int GetDetailWindowItemId()
    {
        return m_detailWindow.GetItemId();
    }
    public void CloseDetailWindow()
    {
        // An id of 0 clears the info text, matching SetInfoText.
        SetInfoText(0);
        m_detailWindow.EndWindow(true);
    }
    public bool IsDetailWindow()
    {
        return m_detailWindow.IsDraw();
    }
    public bool IsDetailWindowOpen()
    {
        return m_detailWindow.IsOpen();
    }
    public void ClickNG(bool ng)
    {
        m_clickNgObject.SetActive(ng);
    }
    public void SetItemList(ITEM_ID itemId)
    {
        m_itemList.AddItemList((int)itemId);
    }
    public void UnsetItemList(ITEM_ID itemId)
    {
        m_itemList.DeleteItemList((int)itemId);
    }
    public ITEM_ID GetSelectItem()
    {
        return (ITEM_ID)m_itemList.GetSelectId();
    }
    public void ItemClick(Vector2 pos)
    {
    }
    public void StartWhiteOut(float timer)
    {
        WhiteOut(timer);
    }
    public void StartBlackOut(float timer)
    {
        BlackOut(timer);
    }
    public void StartBWIn(float timer)
    {
        BWIn(timer);
    }
    public bool CheckBWOIEnd()
    {
        return IsBWOIEnd();
    }
    public void OnLRButtonClick(bool left)
    {
        m_quiz.OnLRButtonClick(left);
    }
    public void OnBackButtonClick()
    {
        m_quiz.OnBackButtonClick();
    }
    public void SetLeftButtonActive(bool active)
    {
        m_leftButton.SetActive(active);
    }
    public void SetRightButtonActive(bool active)
    {
        m_rightButton.SetActive(active);
    }
    public void SetBackButtonActive(bool active)
    {
        m_backButton.SetActive(active);
    }
    public void ChangeBG(int no)
    {
        m_quiz.ChangeBG(no);
    }
    /// <summary>
    /// 0 clears the text. Any other number is looked up as "ST_INFO_" followed by
    /// AliNumberString(no, 3, 10).
    /// </summary>
    public void SetInfoText(int no)
    {
        if(no == 0)
        {
            m_infoText.text = "";
        }
        else
        {
            m_infoText.text = GlobalData.GetStringData("ST_INFO_" + AliMain.AliNumberString(no, 3, 10));
        }
    }
    /// <summary>
    /// Only records the number and switches phase, and setup happens on the next Update. It
    /// overrides whatever phase was current.
    /// </summary>
    public void StartScript(int no)
    {
        m_scriptNo = no;
        m_phase = GAME_PARENT_SCENE_PHASE.GAME_PARENT_SCENE_SCRIPT_WAIT_PHASE;
    }
    /// <summary>
    /// setData is an int array with the character number (starting at 1), an alpha from 0 to 255
    /// and a third value divided by 1000. For example, {2, 128, 500} calls
    /// m_chara[1].SetAlpha(128/255 ≈ 0.502, 0.5).
    /// </summary>
    public int ScriptSetCharaAlpha(object setData, object scliptData)
    {
        int[] data = (int[])setData;
        m_chara[data[0] - 1].SetAlpha(data[1] / 255f, data[2] / 1000f);
        return (int)ALI_SCRIPT_FUNCTION_RETURN.ADV_FUNCTION_RETURN_CONTINUE;
    }
    /// <summary>
    /// Shows the mask and fires "MatStart" on the script's Animator. ScriptCheckMask then polls
    /// that animation.
    /// </summary>
    public int ScriptStartMask(object setData, object scliptData)
    {
        m_scriptMask.enabled = true;
        m_scriptMaskBG.SetActive(true);
        m_script.GetComponent<Animator>().SetTrigger("MatStart");
        return (int)ALI_SCRIPT_FUNCTION_RETURN.ADV_FUNCTION_RETURN_CONTINUE;
    }
    /// <summary>
    /// Reads the state on Animator layer 1. It returns STOP until normalizedTime reaches 1, and
    /// CONTINUE from then on.
    /// </summary>
    public int ScriptCheckMask(object setData, object scliptData)
    {
        var state = m_script.GetComponent<Animator>().GetCurrentAnimatorStateInfo(1);
        if (1f <= state.normalizedTime)
        {
            return (int)ALI_SCRIPT_FUNCTION_RETURN.ADV_FUNCTION_RETURN_CONTINUE;
        }
        return (int)ALI_SCRIPT_FUNCTION_RETURN.ADV_FUNCTION_RETURN_STOP;
    }
    /// <summary>
    /// Hides the mask again, the same steps the script setup phase also performs.
    /// </summary>
    public int ScriptMaskOFF(object setData, object scliptData)
    {
        m_scriptMask.enabled = false;
        m_scriptMaskBG.SetActive(false);
        return (int)ALI_SCRIPT_FUNCTION_RETURN.ADV_FUNCTION_RETURN_CONTINUE;
    }
    public int ScriptBGAnim(object setData, object scliptData)
    {
        m_bg101Anim.SetTrigger("Start");
        return (int)ALI_SCRIPT_FUNCTION_RETURN.ADV_FUNCTION_RETURN_CONTINUE;
    }
    /// <summary>
    /// Toggles skip mode. The running script phase reads the flag every frame.
    /// </summary>
    public void OnScriptSkip()
    {
        m_scriptSkip = !m_scriptSkip;
        KetteiSePlay();
    }
    /// <summary>
    /// Picks the first progress flag, in a fixed order, that is not yet set and opens that answer
    /// index; 17 is used when all of them are set. For example, with BG002_ITEM and BG007_LEFT_ITEM
    /// set but BG027_ITEM not set, index 3 is opened.
    /// </summary>
    public void AnswerStart()
    {
        Answer1 answer = m_answerObject.GetComponent<Answer1>();
        int id = 0;
        if (!IsFlag(FLAG_ID.FLAG_ID_BG002_ITEM))
        {
            id = 1;
        }
        else if (!IsFlag(FLAG_ID.FLAG_ID_BG007_LEFT_ITEM))
        {
            id = 2;
        }
        else if (!IsFlag(FLAG_ID.FLAG_ID_BG027_ITEM))
        {
            id = 3;
        }
        else if (!IsFlag(FLAG_ID.FLAG_ID_BG042_KOMUGI))
        {
            id = 4;
        }
        else if (!IsFlag(FLAG_ID.FLAG_ID_BG070_ITEM))
        {
            id = 5;
        }
        else if (!IsFlag(FLAG_ID.FLAG_ID_BG018_ITEM))
        {
            id = 6;
        }
        else if (!IsFlag(FLAG_ID.FLAG_ID_BG034_ITEM))
        {
            id = 7;
        }
        else if (!IsFlag(FLAG_ID.FLAG_ID_BG042_EGG))
        {
            id = 8;
        }
        else if (!IsFlag(FLAG_ID.FLAG_ID_BG042_KAKIMAZE))
        {
            id = 9;
        }
        else if (!IsFlag(FLAG_ID.FLAG_ID_BG078_ITEM))
        {
            id = 10;
        }
        else if (!IsFlag(FLAG_ID.FLAG_ID_BG042_NOBASHI))
        {
            id = 11;
        }
        else if (!IsFlag(FLAG_ID.FLAG_ID_BG083_ITEM))
        {
            id = 12;
        }
        else if (!IsFlag(FLAG_ID.FLAG_ID_BG054_ITEM))
        {
            id = 13;
        }
        else if (!IsFlag(FLAG_ID.FLAG_ID_BG075_CLEAR))
        {
            id = 14;
        }
        else if (!IsFlag(FLAG_ID.FLAG_ID_BG007_RIGHT_ITEM))
        {
            id = 15;
        }
        else if (!IsFlag(FLAG_ID.FLAG_ID_BG048_ITEM))
        {
            id = 16;
        }
        else
        {
            id = 17;
        }
        answer.OnIndexClick(id, false);
    }
    /// <summary>
    /// Plays the confirm sound and opens a window with the hint string. The hint button itself is
    /// hidden in Start.
    /// </summary>
    public void OnClickHintButton()
    {
        KetteiSePlay();
        StartWindow(GetStringData("ST_HINT_001"));
    }
}
