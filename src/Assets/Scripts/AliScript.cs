/*
 * Plays a binary adventure script. SetScript starts asynchronous loads of a command file and an
 * AliJsonString string table. Update first builds name and text lookup lists from the strings,
 * then decodes the command words into a list of command objects, then waits until every background
 * and character instance exists. After StartScript clears m_stop, each frame runs ScriptMove,
 * which executes commands in order until a text line, a fade, a movement wait or a stopping
 * callback halts it; taps through TouchFunc and choice clicks through OnSelectButtonClick release
 * that wait. Character moves are per-frame linear interpolations, jumps resolve to label commands
 * by id, and script flags live as bits in a caller-supplied int array.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.ResourceProviders;
using DG.Tweening;

public class AliScript : MonoBehaviour {
    /// <summary>
    /// Opcode values, read as the first 4-byte word of each command in the script file; the parser
    /// in Update then reads a fixed or counted number of operand words for each. LOAD_BG and
    /// LOAD_CHARA are acted on during parsing and never reach m_scriptData, and LOAD_WAIT has no
    /// parser case, so it is consumed as a single word and ignored.
    /// </summary>
    public enum ADV_DATA_KIND
    {
        ADV_DATA_KIND_BG = 1,               //背景表示
        ADV_DATA_KIND_CHARA = 2,            //キャラ表示
        ADV_DATA_KIND_TEXT = 3,             //テキスト表示
        ADV_DATA_KIND_JUMP = 4,             //ジャンプ先ラベル
        ADV_DATA_KIND_MOVE = 5,             //ジャンプ移動
        ADV_DATA_KIND_BWOI = 6,             // ADVBWOI
        ADV_DATA_KIND_CHARA_MOVE = 7,       //キャラ移動
        ADV_DATA_KIND_CHARA_OFF = 8,        //キャラ削除
        ADV_DATA_KIND_CHARA_SET_FACE = 9,   //キャラ表情変更
        ADV_DATA_KIND_SET_FLAG = 10,        //フラグ変更
        ADV_DATA_KIND_CHECK_FLAG = 11,      //フラグ判定
        ADV_DATA_KIND_LOAD_BG = 12,         //背景読み込み
        ADV_DATA_KIND_LOAD_CHARA = 13,      //キャラ読み込み
        ADV_DATA_KIND_LOAD_WAIT = 14,       //読み込み待ち
        ADV_DATA_KIND_FUNCTION = 15,        //関数実行
        ADV_DATA_KIND_CHARA_MOVE_WAIT = 16, //移動待ち
    }
    public enum ADV_CONDITON
    {
        ADV_CONDITION_EQ = 1,   // ==
        ADV_CONDITION_NOT_EQ = 2,   // !=
        ADV_CONDITION_ABOVE = 3,   // >
        ADV_CONDITION_ABOVE_EQ = 4,   // >=
        ADV_CONDITION_BELOW = 5,   // <
        ADV_CONDITION_BELOW_EQ = 6,   // <=
    }
    /// <summary>
    /// Values of the flag operand of a BWOI command. Both IN values end up in the same
    /// m_bwoiNode.In call.
    /// </summary>
    private enum ADV_BWOI
    {
        ADV_BLACK_OUT = 0,      //ブラックアウト
        ADV_BLACK_IN = 1,      //ブラックイン
        ADV_WHITE_OUT = 2,      //ホワイトアウト
        ADV_WHITE_IN = 3,      //ホワイトイン
    }
    /// <summary>
    /// Special results a registered script function can return. Any result of zero or more is
    /// treated as a jump label id, so these are negative to stay apart from label ids.
    /// </summary>
    public enum ALI_SCRIPT_FUNCTION_RETURN
    {
        ADV_FUNCTION_RETURN_STOP = -1,
        ADV_FUNCTION_RETURN_CONTINUE = -2,
    }

    /// <summary>
    /// Shared callback shape for sound effects, condition tests and script functions; what the two
    /// arguments and the return value mean depends on which of these uses it.
    /// </summary>
    public delegate int AliScriptFunc(object setData, object scliptData);
    /// <summary>
    /// Optional sound callback. It receives an int[] of {TEXT_SKIP_SE or BUTTON_SELECT_SE, detail}
    /// as its first argument and null as its second, and its return value is ignored.
    /// </summary>
    AliScriptFunc m_seFunc;
    
    /// <summary>
    /// While true, Update still loads and parses but runs no commands. StartScript clears it, and
    /// ScriptMove sets it again once it runs past the last command.
    /// </summary>
    bool m_stop = true;
    /// <summary>
    /// Fade target set by SetBwoiNode; when it is null, fade commands still pause the script, but
    /// only for one frame.
    /// </summary>
    BOMatScript m_bwoiNode;

	public Transform m_charaNode;
	public Transform m_bgNode;

    public Text m_nameText;

    public AliText m_windowText;

    /// <summary>
    /// Holds -1 while a choice is open and nothing is clicked; OnSelectButtonClick stores the
    /// chosen index into m_q here.
    /// </summary>
    int m_selectButtonNo;
    public AliScriptSelectButton m_selectButton;

    bool m_wait;
    bool m_textSkip;
    /// <summary>
    /// Set by a fade command; it keeps ScriptMove from running until m_bwoiNode reports IsEnd or is
    /// null.
    /// </summary>
    bool m_bwoiFlag;
    /// <summary>
    /// Set only when a character is loaded by file name, so Update reorders the character node's
    /// children once, after all loads finish.
    /// </summary>
    bool m_charaLoad;
    /// <summary>
    /// Index into m_scriptData of the next command to run; SetJumpNo points it at a label command.
    /// </summary>
    int m_scriptNo;
    int m_selectWait;
    /// <summary>
    /// Registered script functions; SetFunction replaces entries with the same id, so each id
    /// appears at most once.
    /// </summary>
    List<AliScriptFuncData> m_function = new List<AliScriptFuncData>();

    /// <summary>
    /// Cleared by SetScript so that the next Update with the file present decodes it exactly once.
    /// </summary>
    bool m_scriptInit;
    List<ADV_DATA_CLASS> m_scriptData;
    /// <summary>
    /// Moves still in progress; a CHARA_MOVE_WAIT command holds the script while this list is not
    /// empty.
    /// </summary>
    List<AliScriptMoveCharaPos> m_charaPos;

    /// <summary>
    /// Flag bit set: flag n is bit n % 32 of word n / 32. The caller's array reference is stored,
    /// so SET_FLAG writes are visible to the caller.
    /// </summary>
    int [] m_flag;

    List<ScriptCharaData> m_charaData = new List<ScriptCharaData>();
    List<ScriptBgData> m_bgData = new List<ScriptBgData>();
    /// <summary>
    /// Choices of the most recent text command, or null when it had none; indexed by
    /// m_selectButtonNo.
    /// </summary>
    List<AliScriptTextQ> m_q;
    /// <summary>
    /// Non-null while the string table is still pending. Update sets it to null once the strings
    /// are copied, and IsScriptLoad relies on that.
    /// </summary>
    AliJsonString m_stringDataFile;

    List<StringIdData> m_nameString;
    List<StringIdData> m_textString;

    TextAsset m_conditionDataFile;
    TextAsset m_scriptDataFile;

    /// <summary>
    /// Called by CheckCondition for each condition triple; a result of 0 counts as false and
    /// anything else as true.
    /// </summary>
    AliScriptFunc m_conditionFunction;
    object m_conditionFunctionData;

    public const int TEXT_SKIP_SE = 0;
    public const int BUTTON_SELECT_SE = 1;

    /// <summary>
    /// Base of every decoded command. Each subclass constructor fixes kind, and ScriptMove switches
    /// on kind before casting to the subclass.
    /// </summary>
    class ADV_DATA_CLASS
    {
        public ADV_DATA_KIND kind;
        public ADV_DATA_CLASS(ADV_DATA_KIND _kind)
        {
            kind = _kind;
        }
    }
    class AliScriptFuncData
    {
        public int id;
        public AliScriptFunc func;
        public object setData;
        public AliScriptFuncData(int _id, AliScriptFunc _func, object _setData)
        {
            id = _id;
            func = _func;
            setData = _setData;
        }
    }

    /// <summary>
    /// One entry of the name or text table, keyed by the number parsed from the end of its string
    /// id.
    /// </summary>
    class StringIdData
    {
        public int id;
        public string text;
        public StringIdData(int _id, string _text)
        {
            id = _id;
            text = _text;
        }
    }

    /// <summary>
    /// Carries one condition triple from the condition file, its three words stored in file order
    /// as f, c and n, and is passed to the condition callback as the first argument.
    /// </summary>
    public class ConditonFuncData
    {
        public int f;
        public int c;
        public int n;
        public ConditonFuncData(int _f, int _c, int _n)
        {
            f = _f;
            c = _c;
            n = _n;
        }
    }
    /// <summary>
    /// Character entry. When built from a file name it starts an Addressables instantiation, and
    /// obj stays null until that completes, which Update waits for. resLoadFlag marks such entries
    /// so ClearCharaNode releases them.
    /// </summary>
    public class ScriptCharaData
    {
        public int id;
        public GameObject obj;
        public AliScriptChara chara;
        public bool resLoadFlag;
        Transform parent;
        public ScriptCharaData(int _id, string fileName, Transform _parent)
        {
            id = _id;
            obj = null;
            parent = _parent;
            resLoadFlag = true;
            // On completion the instance is parented under the character node and hidden, and obj
            // is assigned last, so a non-null obj also means chara is set.
            Addressables.Instantiate<GameObject>(fileName).Completed += (op) => {
                GameObject _op = op.Result;
                _op.transform.SetParent(parent);
                chara = _op.GetComponent<AliScriptChara>();
                chara.SetVisible(false);
                obj = _op;
            };
        }
        /// <summary>
        /// Wraps an existing object without loading anything; resLoadFlag false makes
        /// ClearCharaNode drop it from the list without releasing it.
        /// </summary>
        public ScriptCharaData(int _id, GameObject _chara)
        {
            id = _id;
            obj = _chara;
            chara = obj.GetComponent<AliScriptChara>();
            resLoadFlag = false;
        }
    }

    /// <summary>
    /// Background entry with the same two construction paths as ScriptCharaData: asynchronous by
    /// file name with obj null until loaded, or wrapping an existing object.
    /// </summary>
    public class ScriptBgData
    {
        public int id;
        public GameObject obj;
        public bool resLoadFlag;
        Transform parent;
        public ScriptBgData(int _id, string fileName, Transform _parent)
        {
            id = _id;
            parent = _parent;
            obj = null;
            resLoadFlag = true;
            // The loaded background is parented and deactivated before obj is assigned, so it only
            // appears when a BG command activates it.
            Addressables.Instantiate<GameObject>(fileName).Completed += (op) => {
                GameObject _op = op.Result;
                _op.transform.SetParent(parent);
                _op.SetActive(false);
                obj = _op;
            };
        }
        public ScriptBgData(int _id, GameObject _bg)
        {
            id = _id;
            obj = _bg;
            resLoadFlag = false;
        }
    }

    class AliScriptBg : ADV_DATA_CLASS
    {
        public int id;
        public AliScriptBg(int _id) : base(ADV_DATA_KIND.ADV_DATA_KIND_BG) {
            id = _id;
        }
    }

    /// <summary>
    /// Show-character command; y holds the file value already negated by the parser.
    /// </summary>
    class AliScriptAdvChara : ADV_DATA_CLASS
    {
        public int id;
        public int face;
        public int x;
        public int y;

        public AliScriptAdvChara(int _id = 0) : base(ADV_DATA_KIND.ADV_DATA_KIND_CHARA)
        {
            id = _id;
        }
    }
    /// <summary>
    /// Move-character command; time is in milliseconds and y is negated like AliScriptAdvChara.y.
    /// </summary>
    class AliScriptCharaMove : ADV_DATA_CLASS
    {
        public int id;
        public int time;
        public int x;
        public int y;

        public AliScriptCharaMove(int _id = 0) : base(ADV_DATA_KIND.ADV_DATA_KIND_CHARA_MOVE)
        {
            id = _id;
        }
    }
    /// <summary>
    /// Holds the script until every running character move has finished.
    /// </summary>
    class AliScriptCharaMoveWait : ADV_DATA_CLASS
    {
        public AliScriptCharaMoveWait() : base(ADV_DATA_KIND.ADV_DATA_KIND_CHARA_MOVE_WAIT)
        {
        }
    }
    class AliScriptCharaOff : ADV_DATA_CLASS
    {
        public int id;
        public AliScriptCharaOff(int _id = 0) : base(ADV_DATA_KIND.ADV_DATA_KIND_CHARA_OFF)
        {
            id = _id;
        }
    }
    class AliScriptCharaSetFace : ADV_DATA_CLASS
    {
        public int id;
        public int face;
        public AliScriptCharaSetFace(int _id = 0) : base(ADV_DATA_KIND.ADV_DATA_KIND_CHARA_SET_FACE)
        {
            id = _id;
        }
    }

    /// <summary>
    /// One choice: text is the string id of its label, and jump is the label id to go to when it is
    /// picked.
    /// </summary>
    class AliScriptTextQ
    {
        public int text;
        public int jump;
    }
    /// <summary>
    /// Text command: name and text are string ids, where zero or less means blank, and q is null
    /// when the line has no choices.
    /// </summary>
    class AliScriptText : ADV_DATA_CLASS
    {
        public int name;
        public int text;
        public List<AliScriptTextQ> q;
        public AliScriptText() : base(ADV_DATA_KIND.ADV_DATA_KIND_TEXT)
        {
        }
    }
    /// <summary>
    /// Label command. Running it does nothing; it exists as a target for SetJumpNo.
    /// </summary>
    class AliScriptJump : ADV_DATA_CLASS
    {
        public int id;
        public AliScriptJump(int _id = 0) : base(ADV_DATA_KIND.ADV_DATA_KIND_JUMP)
        {
            id = _id;
        }
    }
    /// <summary>
    /// Unconditional jump to the label whose id matches.
    /// </summary>
    class AliScriptMove : ADV_DATA_CLASS
    {
        public int id;
        public AliScriptMove(int _id = 0) : base(ADV_DATA_KIND.ADV_DATA_KIND_MOVE)
        {
            id = _id;
        }
    }
    /// <summary>
    /// Fade command: flag is an ADV_BWOI value and time is in milliseconds.
    /// </summary>
    class AliScriptBwoi : ADV_DATA_CLASS
    {
        public int flag;
        public int time;
        public AliScriptBwoi() : base(ADV_DATA_KIND.ADV_DATA_KIND_BWOI)
        {
        }
    }
    /// <summary>
    /// Sets the flag with number id when flag is non-zero and clears it when flag is zero.
    /// </summary>
    class AliScriptSetFlag : ADV_DATA_CLASS
    {
        public int id;
        public int flag;
        public AliScriptSetFlag(int _id = 0) : base(ADV_DATA_KIND.ADV_DATA_KIND_SET_FLAG)
        {
            id = _id;
        }
    }
    /// <summary>
    /// Jumps to label jump only when flag id is set; otherwise the script falls through.
    /// </summary>
    class AliScriptCheckFlag : ADV_DATA_CLASS
    {
        public int id;
        public int jump;
        public AliScriptCheckFlag(int _id = 0) : base(ADV_DATA_KIND.ADV_DATA_KIND_CHECK_FLAG)
        {
            id = _id;
        }
    }
    /// <summary>
    /// Calls the registered function whose id equals funcNo, passing argArray as its first
    /// argument.
    /// </summary>
    class AliScriptFunction : ADV_DATA_CLASS
    {
        public int funcNo;
        public int[] argArray;
        public AliScriptFunction() : base(ADV_DATA_KIND.ADV_DATA_KIND_FUNCTION)
        {
        }
    }
    /// <summary>
    /// A running move. deltaTime accumulates elapsed seconds, time stays in milliseconds, and the
    /// start point is captured when the move command runs.
    /// </summary>
    class AliScriptMoveCharaPos
    {
        public int id;
        public int time;
        public int sx;
        public int sy;
        public int ex;
        public int ey;
        public float deltaTime;

        public AliScriptMoveCharaPos(int _id, int t, int _sx, int _sy, int _ex, int _ey)
        {
            id = _id;
            time = t;
            deltaTime = 0.0f;
            sx = _sx;
            sy = _sy;
            ex = _ex;
            ey = _ey;
        }
    }
    
    /// <summary>
    /// Linear search of the name table; an unknown id gives an empty string. The table exists by
    /// the time any command runs, because Update builds it before decoding the script.
    /// </summary>
    string GetNameString(int id)
    {
        for(int i = 0; i < m_nameString.Count; i++)
        {
            if (m_nameString[i].id == id) return m_nameString[i].text;
        }
        return string.Empty;
    }
    string GetTextString(int id)
    {
        for (int i = 0; i < m_textString.Count; i++)
        {
            if (m_textString[i].id == id) return m_textString[i].text;
        }
        return string.Empty;
    }

    /// <summary>
    /// The sound callback may stay null; every call site checks for that first.
    /// </summary>
    public void SetSeFunc(AliScriptFunc func)
    {
        m_seFunc = func;
    }

    // Start is called before the first frame update
    void Start()
    {
        // A text command with choices calls StartButton on this button, so scripts with choices
        // need it assigned.
        if(m_selectButton != null)
        {
            m_selectButton.SetScript(this);
        }
    }

    void OnDestroy()
    {
        // Drops each held asset handle and nulls it so the release happens once.
        if(m_conditionDataFile != null)
        {
            Addressables.Release(m_conditionDataFile);
            m_conditionDataFile = null;
        }
        if(m_scriptDataFile != null)
        {
            Addressables.ReleaseInstance(m_scriptDataFile);
            m_scriptDataFile = null;
        }
    }

    /// <summary>
    /// Registers a function under an id, replacing the callback and data of an existing
    /// registration with that id instead of adding a second one.
    /// </summary>
    public void SetFunction(AliScriptFunc func, int id, object setData)
    {
        for(int i = 0; i < m_function.Count; i++)
        {
            if(m_function[i].id == id)
            {
                m_function[i].func = func;
                m_function[i].setData = setData;
                return;
            }
        }

        m_function.Add(new AliScriptFuncData(id, func, setData));
    }

    /// <summary>
    /// Tap input. It does nothing before a script is decoded; otherwise it only raises m_textSkip,
    /// and Update acts on it in the next frame.
    /// </summary>
    public void TouchFunc()
    {
        if(m_scriptData == null)
        {
            return;
        }
        // m_wait:文末表示に移動させる為のフラグ
        // m_selectWait:選択肢ボタンが押された時だけに移動させないためのフラグ
        if(m_wait && m_selectWait <= 0)
        {
            m_textSkip = true;
        }
    }
    
    /// <summary>
    /// The previous condition file is released first. The new one arrives asynchronously, so
    /// ConditionIsLoad stays false until the load completes, while the callback and its data are
    /// stored at once.
    /// </summary>
    public void SetCondition(string fileName, AliScriptFunc func, object funcData)
    {
        if(m_conditionDataFile != null)
        {
            Addressables.Release(m_conditionDataFile);
            m_conditionDataFile = null;
        }
        Addressables.LoadAsset<TextAsset>(fileName).Completed += (op) => {
            m_conditionDataFile = op.Result;
        };
        m_conditionFunction = func;
        m_conditionFunctionData = funcData;
    }

    public bool ConditionIsLoad()
    {
        return m_conditionDataFile != null;
    }
    /// <summary>
    /// Requires ConditionIsLoad to be true; before that the field is null.
    /// </summary>
    public byte[] GetConditionData()
    {
        return m_conditionDataFile.bytes;
    }
    /// <summary>
    /// Condition records follow one another as words: a count, then count triples, then a result
    /// word. The first record whose triples all pass returns its result word, and -1 means no
    /// record passed.
    /// </summary>
    public int CheckCondition()
    {
        byte[] data = m_conditionDataFile.bytes;

        for(int i = 0; i < data.Length / 4; i++)
        {
            int conditonCnt = AliMain.GetByteToInt(data, i * 4);
            bool trueFlag = true;
            for (int j = 0; j < conditonCnt; j++)
            {
                // Triple j of the record starting at word i sits at words i+1+3j, i+2+3j and
                // i+3+3j.
                int fid = AliMain.GetByteToInt(data, (i + 1 + (j * 3)) * 4);
                int cid = AliMain.GetByteToInt(data, (i + 2 + (j * 3)) * 4);
                int num = AliMain.GetByteToInt(data, (i + 3 + (j * 3)) * 4);
                ConditonFuncData cfd = new ConditonFuncData(fid, cid, num);

                int nRes = m_conditionFunction.Invoke(cfd, m_conditionFunctionData);
                // One failing triple rejects the record, and the rest of its triples are not
                // evaluated.
                if(nRes == 0)
                {
                    trueFlag = false;
                    break;
                }
            }
            // Moves i from the count word to the result word; with a count of 2 it advances by 7.
            // If the record failed, the loop's own i++ lands on the next record's count. A count
            // of 0 passes at once and returns the word after it.
            i += conditonCnt * 3 + 1;
            if(trueFlag)
            {
                return AliMain.GetByteToInt(data, i * 4);
            }
        }

        return -1;
    }

    /// <summary>
    /// Starts loading a new script and string table and keeps the script stopped; poll
    /// IsScriptLoad, then call StartScript. Characters and backgrounds already registered are kept.
    /// </summary>
    public void SetScript(string scriptFileName, string textFileName, int[] flag = null)
    {
        if(m_scriptDataFile != null)
        {
            Addressables.ReleaseInstance(m_scriptDataFile);
            m_scriptDataFile = null;
        }
        m_stop = true;
        m_scriptInit = false;
        // Update polls this object's IsInit every frame and runs nothing else until it reports
        // ready.
        m_stringDataFile = new AliJsonString(textFileName);
        m_scriptDataFile = null;
        
        // The script asset arrives asynchronously, and until then Update returns right after the
        // string phase.
        Addressables.Instantiate<TextAsset>(scriptFileName).Completed += (op) => {
            m_scriptDataFile = op.Result;
        };
        // A null flag array is allowed; flag commands then log an error and do nothing.
        m_flag = flag;

        m_stop = true;
        m_nameText.text = string.Empty;
        m_windowText.SetText(string.Empty);
    }

    /// <summary>
    /// There is no duplicate-id check here; the decode path calls CharaDataRepos first, so it only
    /// adds ids not already listed.
    /// </summary>
    public void SetCharaData(int id, string fileName)
    {
        m_charaLoad = true;
        m_charaData.Add(new ScriptCharaData(id, fileName, m_charaNode));
    }
    /// <summary>
    /// Synchronous variant: the object is parented under the character node, listed and hidden at
    /// once.
    /// </summary>
    public void SetCharaData(int id, GameObject charaData)
    {
        charaData.transform.SetParent(m_charaNode);
        ScriptCharaData cd = new ScriptCharaData(id, charaData);
        m_charaData.Add(cd);
        cd.chara.SetVisible(false);
    }
    /// <summary>
    /// Moves an existing entry to the end of the list so the list follows the order of LOAD_CHARA
    /// commands; returns false when no entry has the id.
    /// </summary>
    bool CharaDataRepos(int id)
    {
        for (int i = 0; i < m_charaData.Count; i++)
        {
            if (m_charaData[i].id == id)
            {
                ScriptCharaData cd = m_charaData[i];
                m_charaData.Remove(cd);
                m_charaData.Add(cd);
                return true;
            }
        }

        return false;
    }
    /// <summary>
    /// Returns the first entry with the id, or null when none exists; ScriptMove uses the result
    /// without a null check, so scripts must load every character they use.
    /// </summary>
    public AliScriptChara GetCharaData(int id)
    {
        for(int i = 0; i < m_charaData.Count; i++)
        {
            if(m_charaData[i].id == id)
            {
                return m_charaData[i].chara;
            }
        }

        return null;
    }
    /// <summary>
    /// Passes pos through to AliScriptChara.MovePos; the character must already be listed.
    /// </summary>
    public void ChangeCharaOrder(int id, int pos = -1)
    {
        GetCharaData(id).MovePos(pos);
    }


    /// <summary>
    /// Also run by ScriptMove when the script runs past its end.
    /// </summary>
    public void AllClear()
    {
        ClearCharaNode();
        ClearBgNode();
    }

    /// <summary>
    /// Entries loaded by file name are released; entries that wrap a caller's object are only
    /// removed from the list, and their objects are left in the scene.
    /// </summary>
    public void ClearCharaNode()
    {
        for (int i = 0; i < m_charaData.Count; i ++)
        {
            if(m_charaData[i].resLoadFlag)
            {
                try
                {
                    // If the release throws, the object is destroyed directly instead.
                    Addressables.ReleaseInstance(m_charaData[i].obj);
                }
                catch (System.Exception) { Destroy(m_charaData[i].obj); }
            }
        }

        m_charaData.Clear();
    }

    /// <summary>
    /// A background id that is already listed is ignored, so repeated LOAD_BG commands load it only
    /// once.
    /// </summary>
    public void SetBgNode(int id, string fileName)
    {
        for (int i = 0; i < m_bgData.Count; i++)
        {
            if (m_bgData[i].id == id)
            {
                return;
            }
        }

        m_bgData.Add(new ScriptBgData(id, fileName, m_bgNode));
    }
    /// <summary>
    /// Synchronous variant with no duplicate-id check; the object is parented and deactivated.
    /// </summary>
    public void SetBgNode(int id, GameObject bgData)
    {
        bgData.transform.SetParent(m_bgNode);
        m_bgData.Add(new ScriptBgData(id, bgData));
        bgData.SetActive(false);
    }
    public void ClearBgNode()
    {
        for (int i = 0; i < m_bgData.Count; i++)
        {
            if (m_bgData[i].resLoadFlag)
            {
                try
                {
                    Addressables.ReleaseInstance(m_bgData[i].obj);
                }
                catch (System.Exception) { Destroy(m_bgData[i].obj); }
            }
        }

        m_bgData.Clear();
    }

    public void SetFlagArray(int[] flag)
    {
        m_flag = flag;
    }

    public void SetBwoiNode(BOMatScript node)
    {
        m_bwoiNode = node;
    }

    /// <summary>
    /// True only when the script asset has arrived, the string table has been consumed by Update,
    /// and every background has loaded. Character loads are not checked here, but Update still
    /// waits for them before running any command.
    /// </summary>
    public bool IsScriptLoad()
    {
        if(m_scriptDataFile != null && m_stringDataFile == null)
        {
            for (int i = 0; i < m_bgData.Count; i++)
            {
                if (m_bgData[i].obj == null)
                {
                    return false;
                }
            }
            return true;
        }

        return false;
    }

    public void StartScript()
    {
        m_stop = false;
    }

    public bool IsStop()
    {
        return m_stop;
    }
    
    // Update is called once per frame
    void Update()
    {
        // Read once so every move in this frame advances by the same amount.
        float deltaTime = Time.deltaTime;

        // String phase: nothing below runs until the table is ready and copied.
        if(m_stringDataFile != null)
        {
            if(m_stringDataFile.IsInit())
            {
                string[] idArray = m_stringDataFile.GetIdArray();
                int cnt = idArray != null ? idArray.Length : 0;
                m_nameString = new List<StringIdData>();
                m_textString = new List<StringIdData>();
                for (int i = 0; i < cnt; i++)
                {
                    string strId = idArray[i];
                    // An id goes to the name table or the text table only when its prefix starts
                    // at index 0; other ids are skipped.
                    if (strId.IndexOf("ST_NAME") == 0)
                    {
                        // The key is the id's last four characters parsed as an int, so an id
                        // ending in "0012" gets key 12; int.Parse throws if those four characters
                        // are not a number.
                        m_nameString.Add(new StringIdData(int.Parse(strId.Substring(strId.Length - 4)), m_stringDataFile.GetStringData(strId)));
                    } else if (strId.IndexOf("ST_TEXT") == 0)
                    {
                        m_textString.Add(new StringIdData(int.Parse(strId.Substring(strId.Length - 4)), m_stringDataFile.GetStringData(strId)));
                    }
                }
                // Clearing the reference marks the table as copied, so this block runs once per
                // SetScript.
                m_stringDataFile = null;
            } else
            {
                return;
            }
        }
        if(m_scriptDataFile != null)
        {
            if (!m_scriptInit)
            {
                // Decodes the whole file into m_scriptData in one frame; each case reads its
                // operand words by advancing i, and the loop's i++ then moves to the next opcode.
                byte[] data = m_scriptDataFile.bytes;
                m_scriptData = new List<ADV_DATA_CLASS>();
                m_charaPos = new List<AliScriptMoveCharaPos>();

                m_bwoiFlag = false;
                // i counts 4-byte words and AliMain.GetByteToInt reads at byte offset i * 4;
                // leftover bytes shorter than a word are not read.
                for (int i = 0; i < data.Length / 4; i++)
                {
                    switch ((ADV_DATA_KIND)(AliMain.GetByteToInt(data, i * 4)))
                    {
                        case ADV_DATA_KIND.ADV_DATA_KIND_BG:
                            i++;
                            m_scriptData.Add(new AliScriptBg(AliMain.GetByteToInt(data, i * 4)));
                            break;
                        case ADV_DATA_KIND.ADV_DATA_KIND_CHARA:
                            AliScriptAdvChara chara = new AliScriptAdvChara();
                            i++;
                            chara.id = AliMain.GetByteToInt(data, i * 4);
                            i++;
                            chara.face = AliMain.GetByteToInt(data, i * 4);
                            i++;
                            chara.x = AliMain.GetByteToInt(data, i * 4);
                            i++;
                            // The y operand is negated as it is read, and ScriptMove passes it to
                            // SetY unchanged.
                            chara.y = -AliMain.GetByteToInt(data, i * 4);
                            m_scriptData.Add(chara);
                            break;
                        case ADV_DATA_KIND.ADV_DATA_KIND_CHARA_MOVE:
                            AliScriptCharaMove cm = new AliScriptCharaMove();
                            i++;
                            cm.id = AliMain.GetByteToInt(data, i * 4);
                            i++;
                            cm.time = AliMain.GetByteToInt(data, i * 4);
                            i++;
                            cm.x = AliMain.GetByteToInt(data, i * 4);
                            i++;
                            cm.y = -AliMain.GetByteToInt(data, i * 4);
                            m_scriptData.Add(cm);
                            break;
                        case ADV_DATA_KIND.ADV_DATA_KIND_CHARA_MOVE_WAIT:
                            m_scriptData.Add(new AliScriptCharaMoveWait());
                            break;
                        case ADV_DATA_KIND.ADV_DATA_KIND_CHARA_OFF:
                            AliScriptCharaOff cf = new AliScriptCharaOff();
                            i++;
                            cf.id = AliMain.GetByteToInt(data, i * 4);
                            m_scriptData.Add(cf);
                            break;
                        case ADV_DATA_KIND.ADV_DATA_KIND_CHARA_SET_FACE:
                            AliScriptCharaSetFace csf = new AliScriptCharaSetFace();
                            i++;
                            csf.id = AliMain.GetByteToInt(data, i * 4);
                            i++;
                            csf.face = AliMain.GetByteToInt(data, i * 4);
                            m_scriptData.Add(csf);
                            break;
                        case ADV_DATA_KIND.ADV_DATA_KIND_TEXT:
                            AliScriptText text = new AliScriptText();
                            i++;
                            text.name = AliMain.GetByteToInt(data, i * 4);
                            i++;
                            text.text = AliMain.GetByteToInt(data, i * 4);
                            i++;
                            // A choice count follows the text id, then that many (text id, jump
                            // label) pairs; with a count of zero, q stays null.
                            int textQCnt = AliMain.GetByteToInt(data, i * 4);
                            if(textQCnt > 0)
                            {
                                text.q = new List<AliScriptTextQ>();
                                for (int j = 0; j < textQCnt; j++)
                                {
                                    AliScriptTextQ textQ = new AliScriptTextQ();
                                    i++;
                                    textQ.text = AliMain.GetByteToInt(data, i * 4);
                                    i++;
                                    textQ.jump = AliMain.GetByteToInt(data, i * 4);
                                    text.q.Add(textQ);
                                }
                            }
                            m_scriptData.Add(text);
                            break;
                        case ADV_DATA_KIND.ADV_DATA_KIND_JUMP:
                            i++;
                            m_scriptData.Add(new AliScriptJump(AliMain.GetByteToInt(data, i * 4)));
                            break;
                        case ADV_DATA_KIND.ADV_DATA_KIND_MOVE:
                            i++;
                            m_scriptData.Add(new AliScriptMove(AliMain.GetByteToInt(data, i * 4)));
                            break;
                        case ADV_DATA_KIND.ADV_DATA_KIND_BWOI:
                            AliScriptBwoi bwoi = new AliScriptBwoi();
                            i++;
                            bwoi.flag = AliMain.GetByteToInt(data, i * 4);
                            i++;
                            bwoi.time = AliMain.GetByteToInt(data, i * 4);
                            m_scriptData.Add(bwoi);
                            break;
                        case ADV_DATA_KIND.ADV_DATA_KIND_SET_FLAG:
                            AliScriptSetFlag sf = new AliScriptSetFlag();
                            i++;
                            sf.id = AliMain.GetByteToInt(data, i * 4);
                            i++;
                            sf.flag = AliMain.GetByteToInt(data, i * 4);
                            m_scriptData.Add(sf);
                            break;
                        case ADV_DATA_KIND.ADV_DATA_KIND_CHECK_FLAG:
                            AliScriptCheckFlag checkFlag = new AliScriptCheckFlag();
                            i++;
                            checkFlag.id = AliMain.GetByteToInt(data, i * 4);
                            i++;
                            checkFlag.jump = AliMain.GetByteToInt(data, i * 4);
                            m_scriptData.Add(checkFlag);
                            break;
                        case ADV_DATA_KIND.ADV_DATA_KIND_LOAD_BG:
                            i++;
                            // Loading starts during decoding under the key "bg" followed by the
                            // id, so id 5 loads "bg5"; no command is added to m_scriptData.
                            int id = AliMain.GetByteToInt(data, i * 4);
                            SetBgNode(id, "bg" + id);
                            break;
                        case ADV_DATA_KIND.ADV_DATA_KIND_LOAD_CHARA:
                            i++;
                            // A character already listed is moved to the end of the list instead
                            // of loaded again; a new one is loaded under the key "chara" followed
                            // by the id.
                            int cid = AliMain.GetByteToInt(data, i * 4);
                            if (!CharaDataRepos(cid))
                            {
                                SetCharaData(cid, "chara" + cid);
                            }
                            break;
                        case ADV_DATA_KIND.ADV_DATA_KIND_FUNCTION:
                            AliScriptFunction fn = new AliScriptFunction();
                            i++;
                            fn.funcNo = AliMain.GetByteToInt(data, i * 4);
                            i++;
                            // An argument count, then that many argument words; a count of zero
                            // gives an empty array.
                            int argNum = AliMain.GetByteToInt(data, i * 4);
                            int [] argArray = new int[argNum];
                            for(int j = 0; j < argNum; j++)
                            {
                                i++;
                                argArray[j] = AliMain.GetByteToInt(data, i * 4);
                            }
                            fn.argArray = argArray;

                            m_scriptData.Add(fn);
                            break;
                    }
                }
                // Execution always starts at the first decoded command.
                m_scriptNo = 0;
                m_scriptInit = true;
            }
        } else
        {
            return;
        }

        // Waits for every background and character load, including those started by LOAD commands
        // during decoding, before reordering or running anything.
        for (int i = 0; i < m_bgData.Count; i++)
        {
            if(m_bgData[i].obj == null)
            {
                return;
            }
        }
        for (int i = 0; i < m_charaData.Count; i++)
        {
            if (m_charaData[i].obj == null)
            {
                return;
            }
        }

        // Makes sibling order follow list order: for each index i whose child under the character
        // node is not that entry's object, MovePos(i) is called. For example, if the list holds A
        // then B but the children are B then A, both get MovePos with their list index.
        if(m_charaLoad)
        {
            for (int i = 0; i < m_charaData.Count; i++)
            {
                Transform child = m_charaNode.GetChild(i);
                if(child.gameObject != m_charaData[i].obj)
                {
                    m_charaData[i].chara.MovePos(i);
                }
            }
            m_charaLoad = false;
        }

        // A stopped script still has its assets loaded and ordered above, so StartScript can run
        // it on the next frame.
        if(m_stop)
        {
            return;
        }

        // Commands run only while no text line is waiting for a tap and no fade is playing.
        if (!m_wait)
        {
            if(!m_bwoiFlag)
            {
                ScriptMove();
            }
        }

        // A tap is passed on to every character in the same frame it is handled.
        if(m_textSkip)
        {
            for (int i = 0; i < m_charaData.Count; i++)
            {
                m_charaData[i].chara.TextSkip();
            }
        }
        // キャラクターの移動
        if(m_charaPos != null)
        {
            for (int i = 0; i < m_charaPos.Count; i++)
            {
                m_charaPos[i].deltaTime += deltaTime;
                // Move time is stored in milliseconds; a time of zero or less is treated as one
                // second so the division below never uses zero.
                float time = (float)(m_charaPos[i].time) / 1000f;
                if(time <= 0.0f)
                {
                    time = 1.0f;
                }
                if (m_charaPos[i].deltaTime >= time)
                {
                    m_charaPos[i].deltaTime = time;
                }
                // A tap jumps every running move to its end position in this frame.
                if (m_textSkip)
                {
                    m_charaPos[i].deltaTime = time;
                }
                AliScriptChara chara = GetCharaData(m_charaPos[i].id);
                // Linear blend by the elapsed fraction; with sx 0, ex 100, a time of 500 and 0.25
                // seconds elapsed, stime is 0.5 and X becomes 50.
                float stime = m_charaPos[i].deltaTime / time;
                chara.SetX(m_charaPos[i].sx * (1.0f - stime) + m_charaPos[i].ex * stime);
                chara.SetY(m_charaPos[i].sy * (1.0f - stime) + m_charaPos[i].ey * stime);
                // A finished move is removed, and i steps back so the entry that shifts into its
                // slot is not skipped.
                if (m_charaPos[i].deltaTime >= time)
                {
                    m_charaPos.RemoveAt(i);
                    i--;
                }
            }
        }
        // The fade pause ends when the fade object reports it is done, or right away when there is
        // none.
        if(m_bwoiFlag)
        {
            if(m_bwoiNode == null)
            {
                m_bwoiFlag = false;
            } else if(m_bwoiNode.IsEnd())
            {
                m_bwoiFlag = false;
            }
        }
        // タップされての処理
        if (m_selectWait <= 0)
        {
            // Taps are handled only while no choice is open.
            if(m_textSkip)
            {
                // When the window's OnClick returns true, the wait on the current line ends and
                // ScriptMove continues in the next frame; when it returns false, the line stays
                // and only the sound differs (detail 1 instead of 0).
                if (m_windowText.OnClick())
                {
                    if (m_seFunc != null)
                    {
                        m_seFunc(new int[]{TEXT_SKIP_SE, 0}, null);
                    }
                    m_wait = false;
                } else
                {
                    if (m_seFunc != null)
                    {
                        m_seFunc(new int[] { TEXT_SKIP_SE, 1 }, null);
                    }
                }
                // The tap is consumed either way, so one tap acts once.
                m_textSkip = false;
            }
        }
        // 選択肢ボタンが押されて１回
        if (m_selectWait >= 1)
        {
            // Waits until a button has been clicked, then jumps to that choice's label, ends the
            // text wait, and raises m_textSkip for the next frame.
            if (m_selectWait == 1)
            {
                if (m_selectButtonNo >= 0)
                {
                    m_selectWait = 0;
                    SetJumpNo(m_q[m_selectButtonNo].jump);
                    m_wait = false;
                    m_textSkip = true;
                }
            }
        }
    }

    /// <summary>
    /// Called by the select button with the chosen index; the jump itself happens in the next
    /// Update.
    /// </summary>
    public void OnSelectButtonClick(int no)
    {
        if (m_seFunc != null)
        {
            m_seFunc(new int[] { BUTTON_SELECT_SE, no }, null);
        }
        m_selectButtonNo = no;
    }

    /// <summary>
    /// Runs commands from m_scriptNo until one of them stops the script for this frame. A text line
    /// with text, a fade and a stopping function stop it; a move wait that is still blocked stops
    /// it too.
    /// </summary>
    public void ScriptMove()
    {
        bool stopScriptFlag = false;
        // Past the end, the script stops and every character and background is cleared; the while
        // loop below then does nothing.
        if(m_scriptNo >= m_scriptData.Count)
        {
            m_stop = true;
            AllClear();
        }
        while (m_scriptNo < m_scriptData.Count)
        {
            if(stopScriptFlag)
            {
                break;
            }
            int nowScriptNo = m_scriptNo;
            switch (m_scriptData[nowScriptNo].kind)
            {
                case ADV_DATA_KIND.ADV_DATA_KIND_BG:
                    {
                        // Activates only the backgrounds whose id matches and deactivates all the
                        // rest; every background must have loaded, because obj is used without a
                        // check.
                        for (int i = 0; i < m_bgData.Count; i++)
                        {
                            if ((m_bgData[i].id) == ((AliScriptBg)(m_scriptData[nowScriptNo])).id)
                            {
                                m_bgData[i].obj.SetActive(true);
                            }
                            else
                            {
                                m_bgData[i].obj.SetActive(false);
                            }
                        }
                    }
                    break;
                case ADV_DATA_KIND.ADV_DATA_KIND_CHARA:
                    {
                        AliScriptAdvChara chara = (AliScriptAdvChara)(m_scriptData[nowScriptNo]);
                        AliScriptChara _chara = GetCharaData(chara.id);
                        _chara.SetX(chara.x);
                        _chara.SetY(chara.y);
                        _chara.SetFace(chara.face);
                        _chara.SetVisible(true);
                    }
                    break;
                case ADV_DATA_KIND.ADV_DATA_KIND_CHARA_MOVE:
                    {
                        AliScriptCharaMove cm = (AliScriptCharaMove)(m_scriptData[nowScriptNo]);
                        AliScriptChara cc = GetCharaData(cm.id);
                        // The start point is the character's current position cut to int, so a
                        // move continues from wherever an earlier move left it.
                        m_charaPos.Add(new AliScriptMoveCharaPos(cm.id, cm.time, (int)(cc.GetX()), (int)(cc.GetY()), cm.x, cm.y));
                    }
                    break;
                case ADV_DATA_KIND.ADV_DATA_KIND_CHARA_MOVE_WAIT:
                    {
                        // Returning without the m_scriptNo++ below keeps this command current, so
                        // it is checked again each frame until all moves finish.
                        if(m_charaPos.Count > 0)
                        {
                            return;
                        }
                    }
                    break;
                case ADV_DATA_KIND.ADV_DATA_KIND_CHARA_OFF:
                    {
                        GetCharaData(((AliScriptCharaOff)(m_scriptData[nowScriptNo])).id).SetVisible(false);
                    }
                    break;
                case ADV_DATA_KIND.ADV_DATA_KIND_CHARA_SET_FACE:
                    {
                        AliScriptCharaSetFace cf = (AliScriptCharaSetFace)(m_scriptData[nowScriptNo]);
                        GetCharaData(cf.id).SetFace(cf.face);
                    }
                    break;
                case ADV_DATA_KIND.ADV_DATA_KIND_TEXT:
                    {
                        AliScriptText text = (AliScriptText)(m_scriptData[nowScriptNo]);
                        // Name and text ids of zero or less blank the field; an id missing from
                        // the table also shows as an empty string.
                        if(text.name <= 0)
                        {
                            m_nameText.text = string.Empty;
                        } else
                        {
                            m_nameText.text = GetNameString(text.name);
                        }
                        if (text.text <= 0)
                        {
                            m_windowText.SetText(string.Empty);
                        } else
                        {
                            m_windowText.SetText(GetTextString(text.text));
                        }
                        m_q = text.q;
                        if(m_q != null)
                        {
                            if(m_q.Count > 0)
                            {
                                // Opens the choices: m_selectWait 1 blocks tap handling, and
                                // m_selectButtonNo -1 means nothing is picked yet. Update jumps
                                // once a button reports an index.
                                m_selectButtonNo = -1;
                                m_selectWait = 1;

                                string[] qTextArray = new string[m_q.Count];
                                for(int i = 0; i < m_q.Count; i++)
                                {
                                    qTextArray[i] = (GetTextString(m_q[i].text));
                                }
                                m_selectButton.StartButton(qTextArray);
                                // OnClick is called once right after the choices are shown, and
                                // its result is not used here.
                                m_windowText.OnClick();
                            }
                        }
                        // A line with no text id does not wait, so the script goes on to the
                        // following commands in the same frame.
                        if (text.text <= 0)
                        {
                            break;
                        }
                        // Waits for a tap: m_wait keeps Update from calling ScriptMove, and a
                        // stale m_textSkip is cleared so an earlier tap cannot skip this line.
                        m_wait = true;
                        m_textSkip = false;
                        stopScriptFlag = true;
                    }
                    break;
                // Labels are no-ops when run in sequence.
                case ADV_DATA_KIND.ADV_DATA_KIND_JUMP:
                    {
                    }
                    break;
                case ADV_DATA_KIND.ADV_DATA_KIND_MOVE:
                    {
                        AliScriptMove move = (AliScriptMove)(m_scriptData[nowScriptNo]);

                        // SetJumpNo points m_scriptNo at the label, and the m_scriptNo++ below
                        // then resumes at the command after it.
                        SetJumpNo(move.id);
                    }
                    break;
                case ADV_DATA_KIND.ADV_DATA_KIND_BWOI:
                    {
                        AliScriptBwoi bwoi = (AliScriptBwoi)(m_scriptData[nowScriptNo]);

                        // Milliseconds to seconds; for example, 1500 becomes 1.5 seconds.
                        float time = (float)(bwoi.time) / 1000.0f;
                        if (m_bwoiNode != null)
                        {
                            switch ((ADV_BWOI)(bwoi.flag))
                            {
                                case ADV_BWOI.ADV_BLACK_OUT:
                                    m_bwoiNode.BlackOut(time);
                                    break;
                                case ADV_BWOI.ADV_BLACK_IN:
                                    m_bwoiNode.In(time);
                                    break;
                                case ADV_BWOI.ADV_WHITE_OUT:
                                    m_bwoiNode.WhiteOut(time);
                                    break;
                                case ADV_BWOI.ADV_WHITE_IN:
                                    m_bwoiNode.In(time);
                                    break;
                            }
                        }
                        // The pause is set even without a fade object; Update then clears it later
                        // in the same frame, so the script resumes in the next one.
                        m_bwoiFlag = true;
                        stopScriptFlag = true;
                    }
                    break;
                case ADV_DATA_KIND.ADV_DATA_KIND_SET_FLAG:
                    {
                        if(m_flag == null)
                        {
                            Debug.Log("エラー FLAG USED");
                        } else
                        {
                            AliScriptSetFlag setFlag = (AliScriptSetFlag)(m_scriptData[nowScriptNo]);

                            // Flag 37 maps to word 1 and bit 1 << 5 (value 32); the word index
                            // must be inside the array.
                            int setFlagIndex = setFlag.id / 32;
                            int setFlagBit = 1 << (setFlag.id % 32);
                            if (setFlag.flag != 0)
                            {
                                m_flag[setFlagIndex] |= setFlagBit;
                            }
                            else
                            {
                                m_flag[setFlagIndex] &= ~setFlagBit;
                            }
                        }
                    }
                    break;
                case ADV_DATA_KIND.ADV_DATA_KIND_CHECK_FLAG:
                    {
                        if (m_flag == null)
                        {
                            Debug.Log("エラー FLAG USED");
                        } else
                        {
                            AliScriptCheckFlag checkFlag = (AliScriptCheckFlag)(m_scriptData[nowScriptNo]);

                            int checkFlagIndex = checkFlag.id / 32;
                            int checkFlagBit = 1 << (checkFlag.id % 32);
                            // Only a set flag jumps; a clear flag leaves m_scriptNo to advance
                            // normally.
                            if ((m_flag[checkFlagIndex] & checkFlagBit) != 0)
                            {
                                SetJumpNo(checkFlag.jump);
                            }
                        }
                    }
                    break;
                case ADV_DATA_KIND.ADV_DATA_KIND_FUNCTION:
                    {
                        AliScriptFunction fn = (AliScriptFunction)(m_scriptData[nowScriptNo]);
                        // An id with no registered function is passed over, and the script
                        // continues.
                        for (int i = 0; i < m_function.Count; i++)
                        {
                            if (m_function[i].id == fn.funcNo)
                            {
                                int nRes = m_function[i].func(fn.argArray, m_function[i].setData);
                                // A result of zero or more is a label id to jump to; it is
                                // resolved like a MOVE command.
                                if(nRes >= 0)
                                {
                                    SetJumpNo(nRes);
                                } else if (nRes == (int)(ALI_SCRIPT_FUNCTION_RETURN.ADV_FUNCTION_RETURN_STOP))
                                {
                                    // Returning before m_scriptNo++ keeps this command current, so
                                    // the function is called again in the next frame until it
                                    // returns something else.
                                    return;
                                } else if (nRes == (int)(ALI_SCRIPT_FUNCTION_RETURN.ADV_FUNCTION_RETURN_CONTINUE))
                                {
                                    // This break leaves the for loop rather than the switch, so
                                    // the script goes on with the next command; other negative
                                    // results also continue.
                                    break;
                                }
                            }
                        }
                    }
                    break;
            }
            // Also steps past a label that SetJumpNo has just selected.
            m_scriptNo++;
        }
    }

    /// <summary>
    /// Points m_scriptNo at the first label with a matching id. If no label matches, m_scriptNo is
    /// left unchanged and execution simply goes on from the current command.
    /// </summary>
    public void SetJumpNo(int id)
    {
        for (int j = 0; j < m_scriptData.Count; j++)
        {
            if (m_scriptData[j].kind == ADV_DATA_KIND.ADV_DATA_KIND_JUMP)
            {
                if (((AliScriptJump)(m_scriptData[j])).id == id)
                {
                    m_scriptNo = j;
                    break;
                }
            }
        }
    }
}
