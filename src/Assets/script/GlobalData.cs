/*
 * Holds the game's shared state in static fields: one SaveData instance that every getter and
 * setter reads or writes, a title first-run flag kept only in memory, and the localized string
 * tables. Progress flags are stored by enum index through AliMain's bit-array helpers on the
 * save's flag bytes, and GetSaveBin turns the whole save into bytes. Strings load in two steps:
 * Init starts reading the string file, then IsLoad is polled until it parses the file into the
 * normal and help tables, after which GetStringData and GetHelpStringData look entries up.
 */
using UnityEngine;
using System.Collections.Generic;

public static class GlobalData 
{
    /// <summary>
    /// Each value is used as the position in SaveData.flag, so inserting, removing or reordering
    /// entries makes existing saves read different flags. FLAG_MAX equals the number of entries
    /// from index 0 upward.
    /// </summary>
    public enum FLAG_ID
    {
        FLAG_ID_NON = -1,
        FLAG_ID_BG002_CLEAR = 0,    //メガネをかけてるやつを探す
        FLAG_ID_BG002_ITEM,         //メガネを手に入れた
        FLAG_ID_PATO_CLEAR,         //パトライト☆基板の問題クリア
        FLAG_ID_BG005_CLEAR,       //あかりＦ＿４１のプラグを外す
        FLAG_ID_BG007_LEFT_OPEN,   //離れ柱の左側を開ける（外側）
        FLAG_ID_BG007_LEFT_ITEM,   //レンガブロックを手に入れた（外側）
        FLAG_ID_BG007_RIGHT_OPEN,  //離れ柱の右側を開ける
        FLAG_ID_BG007_RIGHT_ITEM,  //先端の折れた銅線を手に入れた
        FLAG_ID_BG008_CLEAR,       //だるまを探す
        FLAG_ID_BG009_CLEAR,        //探すゲームで花を見つける（自転車前からの花）
        FLAG_ID_BG013_COW_CLEAR,     //牛のあご下に手を入れる
        FLAG_ID_BG014_BIRD_NEST_CLEAR,  //巣を探す
        FLAG_ID_BG014_EGG_GET,      //卵を手に入れた
        FLAG_ID_BG015_GAME_PAD,     //空の箱の隣にあるゲーム機を開ける
        FLAG_ID_BG018_OPEN,         //麦管理機の穴を見る
        FLAG_ID_BG018_ITEM,         //石臼マカーロンとき
        FLAG_ID_BG019_CLEAR,        //スカートを穿いて・・・
        FLAG_ID_BG027_OPEN,         //穴を開けた（ダンボール箱）
        FLAG_ID_BG027_ITEM,         //カウンター鏡のためのロウを手に入れた
        FLAG_ID_BG028_CLEAR,        //お床掃除
        FLAG_ID_BG032_TAORU,        //オレンジのタオルハンカチ
        FLAG_ID_BG034_OPEN,         //カウンター鏡の箱を開ける
        FLAG_ID_BG034_ITEM,         //カウンター鏡を手に入れた
        FLAG_ID_BG035_CLEAR,        //ブックカバーバッグを開ける
        FLAG_ID_BG036_COOKIE,       //焼け焦げたジャムクッキーを開ける
        FLAG_ID_BG040_OPEN,         //鍋蓋の穴を開けた
        FLAG_ID_BG040_ITEM,         //鍋蓋に刻まれた文字を手に入れた
        FLAG_ID_BG041_CLEAR,        //でこぼこ床を拭く
        FLAG_ID_BG042_KOMUGI,       //小麦
        FLAG_ID_BG042_EGG,          //卵
        FLAG_ID_BG042_KAKIMAZE,     //カキマゼドライバー
        FLAG_ID_BG042_NOBASHI,      //フック型レンチ
        FLAG_ID_BG042_KANAGATA,     //カウンター鏡につける金型
        FLAG_ID_BG042_GET,          //カウンター鏡のため金型取得。
        FLAG_ID_BG043_OPEN,         //コップを開く
        FLAG_ID_BG043_ITEM,         //ネモフィラの種を手に入れた
        FLAG_ID_BG044_CLEAR,        //持ち去られたケーキを見つける
        FLAG_ID_BG046_OPEN,         //スプレー缶を見る
        FLAG_ID_BG046_ITEM,         //防錆塗料を手に入れた
        FLAG_ID_BG047_CLEAR,        //防錆スプレーで錆を止める（外側の方）
        FLAG_ID_BG047_ITEM,         //レンガブロックを手に入れたby防錆塗料
        FLAG_ID_BG048_OPEN,         //扉の取っ手を見る
        FLAG_ID_BG048_ITEM,         //扉の鍵を手に入れた
        FLAG_ID_BG049_CLEAR,        //祖母の自転車の方のカゴ掃除
        FLAG_ID_BG050_CLEAR,        //ペットボトルを開ける
        FLAG_ID_BG050_ITEM,         //チリトリを手に入れた
        FLAG_ID_BG051_CLEAR,        //がびーん
        FLAG_ID_BG052_CLEAR,        //電気を消す
        FLAG_ID_BG053_CLEAR,        //麦茶を取り上げる
        FLAG_ID_BG054_OPEN,         //箱の鍵穴を見る
        FLAG_ID_BG054_ITEM,         //空き箱を手に入れた
        FLAG_ID_BG055_CLEAR,        //割れたコップをとる
        FLAG_ID_BG057_CLEAR,        //カウンターいきもの
        FLAG_ID_BG058_CLEAR,        //安全ピンを開ける
        FLAG_ID_BG059_CLEAR,        //スプーンで天井ツンツン
        FLAG_ID_BG062_CLEAR,        //米びつの中から茶色の花びらを見つける
        FLAG_ID_BG066_ITEM,         //レンガブロックを手に入れた（外側）
        FLAG_ID_BG067_ITEM,         //F-41ファンを手に入れた
        FLAG_ID_BG070_OPEN,         //ガスの元栓
        FLAG_ID_BG070_ITEM,         //ガスの元栓を手に入れた
        FLAG_ID_BG071_CLEAR,        //さくらんぼを植える（本棚）
        FLAG_ID_BG072_CLEAR,        //ガムテで蓋を取る（パンの入ってるビニール袋）
        FLAG_ID_BG073_CLEAR,        //内側の扉を開ける
        FLAG_ID_BG075_CLEAR,        //懐中電灯を外して中を見る
        FLAG_ID_BG078_CLEAR,        //○◯◯◯
        FLAG_ID_BG078_ITEM,         //下のバルブをあける
        FLAG_ID_BG079_CLEAR,        //おみやげ加工器
        FLAG_ID_BG080_CLEAR,        //値段シール
        FLAG_ID_BG083_OPEN,         //開き戸
        FLAG_ID_BG083_ITEM,         //やっこさんを入れ替えて文字を書いて解除する
        FLAG_ID_BG084_CLEAR,        //掛け時計を見る到着
        FLAG_ID_KANAGATA_GET,       //カウンター鏡を押し出す金型
        FLAG_ID_CLEAR,              //クリア通知
        FLAG_ID_BG005_ITEM,       //懐中電灯を手に入れた
        FLAG_ID_BG007_LEFT_OPEN2,   //離れ柱の左側を開ける（内側）
        FLAG_ID_BG007_LEFT_ITEM2,   //レンガブロックを手に入れた（内側）
        FLAG_ID_BG009_CLEAR2,        //探すゲームで花を見つける（外した自転車籠か）
        FLAG_ID_BG013_ITEM,         //紺のキルティングゲットゲット
        FLAG_ID_BG014_ITEM,         //懐中電灯を手に入れた
        FLAG_ID_BG026_ITEM,         //レンガブロックを手に入れた（外側）
        FLAG_ID_BG040_NABE,         //底がピカピカの鍋
        FLAG_ID_BG040_OPEN2,        //鍋を見る
        FLAG_ID_BG040_ITEM2,        //×まーく目玉焼きを手に入れた
        FLAG_ID_BG041_CLEAR2,       //水の部分
        FLAG_ID_BG045_CLEAR,
        FLAG_ID_BG050_CLEAR2,       //三角州
        FLAG_ID_BG050_ITEM2,        //レンガブロックを手に入れたby防錆塗料
        FLAG_ID_BG051_CLEAR2,       //がびーん
        FLAG_ID_BG054_OPEN2,        //箱の鍵穴を見る
        FLAG_ID_BG054_ITEM2,        //ショートボルトを手に入れた
        FLAG_ID_BG056_CLEAR,        //壁のたてすじを見る
        FLAG_ID_BG064_ITEM,         //ネジ止めコーキング剤を手に入れた
        FLAG_ID_BG069_CLEAR,        //注文書を直す
        FLAG_ID_BG069_ITEM,         //レンガブロックを手に入れた（外側）
        FLAG_ID_BG072_ITEM,         //レンガブロックを手に入れたby防錆塗料
        FLAG_ID_BG076_SHAMP1,       //山田ちゃんのローズ
        FLAG_ID_BG076_SHAMP2,       //競馬場の豪傑
        FLAG_ID_BG076_CARD,         //カード
        FLAG_ID_BG081_ITEM,         //配管用白のペンキを手に入れた
        FLAG_ID_BG083_OPEN2,        //開き戸2
        FLAG_ID_BG083_ITEM2,        //手鏡を手に入れた
        FLAG_ID_BG084_CLEAR2,       //２時の部分
        FLAG_ID_BG085_CLEAR,        //カバー
        FLAG_ID_BG085_ITEM,         //ネコちゃんレンチ
//////////////////////////////////////////////////////////////////
        FLAG_ID_SCRIPT_001,       //スクリプト001の再生が既に一度行われたか
        FLAG_ID_SCRIPT_002,       //スクリプト002の再生が既に一度行われたか
        FLAG_ID_SCRIPT_003,       //スクリプト003の再生が既に一度行われたか
        FLAG_ID_SCRIPT_004,       //スクリプト004の再生が既に一度行われたか
        FLAG_ID_SCRIPT_005,       //スクリプト005の再生が既に一度行われたか
        FLAG_ID_SCRIPT_SP_001,     //スクリプトSP001の再生が既に一度行われたか
        FLAG_ID_SCRIPT_SP_002,     //スクリプトSP002の再生が既に一度行われたか

        FLAG_MAX,
    }

    /// <summary>
    /// Lookup entry whose id is a string key in the normal table and an int number in the help
    /// table; the getters cast id to match, so mixing the two types in one list would throw.
    /// </summary>
    private class StringData
    {
        public object id;
        public string data;
        public StringData(object _id, string _data)
        {
            id = _id;
            data = _data;
        }
    }
    /// <summary>
    /// The active save; SetSaveData swaps in another instance, and every accessor below goes
    /// through whichever one is current.
    /// </summary>
    static SaveData g_saveData = new SaveData();
    /// <summary>
    /// Not part of SaveData, so GetSaveBin does not write it, and it starts as true whenever the
    /// static class is initialized.
    /// </summary>
    static bool g_titleFirst = true;
    /// <summary>
    /// Non-null only between Init and the call of IsLoad that finishes parsing.
    /// </summary>
    static AliJsonFile g_stringDataFile = null;
    static List<StringData> g_helpStringData = new List<StringData>();
    static List<StringData> g_stringData = new List<StringData>();

    /// <summary>
    /// The byte layout is defined by SaveData.SaveDataToByte, which produces 33 bytes.
    /// </summary>
    public static byte[] GetSaveBin()
    {
        return SaveData.SaveDataToByte(g_saveData);
    }
    //---------------------------------------
    //	セーブデータの設定
    //---------------------------------------
    public static void SetSaveData(SaveData data)
    {
        // Replaces the reference rather than copying fields, so later setters change the passed
        // object itself.
        g_saveData = data;
    }
    //---------------------------------------
    //	BGM再生設定の設定
    //---------------------------------------

    public static void SetBGM(bool bgm)
    {
        g_saveData.bgm = bgm;
    }

    //---------------------------------------
    //	BGMの再生設定の取得
    //---------------------------------------

    public static bool GetBGM()
    {
        return g_saveData.bgm;
    }

    //---------------------------------------
    //	SEの再生設定の設定
    //---------------------------------------

    public static void SetSE(bool se)
    {
        g_saveData.se = se;
    }

    //---------------------------------------
    //	SEの再生設定の取得
    //---------------------------------------

    public static bool GetSE()
    {
        return g_saveData.se;
    }
	
	//---------------------------------------
    //	つなぎの解答種別設定の設定
    //---------------------------------------
    public static void SetAnswerFlag(int no)
    {
        // Any value other than 0 selects answer2. These setters only ever set true, and
        // ResetSaveData clears neither flag.
        if(no == 0)
        {
			g_saveData.answer1 = true;
		}
		else
		{
			g_saveData.answer2 = true;
		}
    }
    
    //---------------------------------------
    //	つなぎの解答種別設定の取得
    //---------------------------------------
    public static bool IsAnswerFlag(int no)
    {
        // Mirrors SetAnswerFlag: 0 reads answer1 and any other number reads answer2.
        if (no == 0)
        {
            return g_saveData.answer1;
		}
		else
		{
			return g_saveData.answer2;
		}
	}
    
    //---------------------------------------
    // 細長付箋を開かせるフラグの設定
    //---------------------------------------
    public static void SetMemoSaveFlag()
    {
        // Only bit 0 is used here; the OR keeps any other bits, and those are still written into
        // the save byte.
        g_saveData.memoSave |= 0x01;
    }
    
    //---------------------------------------
    //	細長付箋を開かせるフラグの取得
    //---------------------------------------
    public static bool IsMemoSaveFlag()
    {
        return ((g_saveData.memoSave & 0x01) != 0);
    }
    
    //---------------------------------------
    //	フレームレートの設定
    //---------------------------------------
    public static void SetFps(int fps)
    {
        // Stored as an int but saved as a single byte, so only its low 8 bits survive a save.
        g_saveData.fps = fps;
    }

    //---------------------------------------
    //	フレームレートの取得
    //---------------------------------------

    public static int GetFps()
    {
        return g_saveData.fps;
    }

    //---------------------------------------
    //	フラグを立てる
    //---------------------------------------
    public static void SetFlag(FLAG_ID no)
    {
        // The enum's integer value is the index passed to the bit helper on the 20-byte flag
        // array.
        AliMain.SetBitArray(g_saveData.flag, (int)no);
    }

    //---------------------------------------
    //	フラグが立っているかどうか
    //---------------------------------------
    public static bool IsFlag(FLAG_ID no)
    {
        return AliMain.GetBitArray(g_saveData.flag, (int)no);
    }

    //---------------------------------------
    //	選択した背景を設定
    //---------------------------------------

    public static void SetBgNo(int no)
    {
        g_saveData.bgNo = no;
    }
    //---------------------------------------
    //	選択した背景を取得
    //---------------------------------------
    public static int GetBgNo()
    {
        return g_saveData.bgNo;
    }
    //---------------------------------------
    //	セーブデータを初期状態に戻す
    //---------------------------------------
    public static void ResetSaveData()
    {
        // Clears the progress flags and the background number but keeps the audio, fps, answer and
        // memo settings.
        g_saveData.ResetSaveData();
    }

    //---------------------------------------
    //	タイトルの初回起動フラグを解除する
    //---------------------------------------
    public static void SetTitleFirst()
    {
        g_titleFirst = false;
    }
    //---------------------------------------
    // タイトルの初回起動フラグが有効か
    //---------------------------------------
    public static bool IsTitleFirst()
    {
        return g_titleFirst;
    }

    //---------------------------------------
    //	文字列データの初期化の開始
    //---------------------------------------
    public static void Init()
    {
        // Only starts the read; IsLoad parses the file later, once the read reports it is done.
        g_stringDataFile = new AliJsonFile("string");
        return;
    }
    //---------------------------------------
    //	文字列データの準備
    //---------------------------------------
    public static bool IsLoad()
    {
        // If the tables are already filled, loading is done. If no file is pending or it is still
        // reading, the caller must poll again.
        if (g_stringData.Count <= 0)
        {
            if (g_stringDataFile == null)
            {
                return false;
            }
            if (g_stringDataFile.IsReadEnd())
            {
                string[] id = g_stringDataFile.GetIdArray();
                string lang = AliLanguage.GetLanguageName();
                // Falls back to the English column when the current language has none; if both are
                // null, the loop below adds nothing.
                string[] data = g_stringDataFile.GetDataArray(lang) ?? g_stringDataFile.GetDataArray(AliLanguage.name[(int)AliLanguage.ALI_LANGUAGE.ALI_LANGUAGE_EN]);
                // Dropping the file makes the parse run only once. If the parse adds no normal
                // strings (only help entries or no data), later calls hit the null check and
                // return false from then on.
                g_stringDataFile = null;
                for (int i = 0; data != null && i < id.Length; i++)
                {
                    // IndexOf == 0 means the id starts with ST_HELP; every other id goes to the
                    // normal table keyed by the full id.
                    if(id[i].IndexOf("ST_HELP") == 0)
                    {
                        // Help ids carry a three-digit number right after the seven-character
                        // ST_HELP prefix, e.g. ST_HELP012 gives 12. A shorter id or non-digits
                        // make Substring or int.Parse throw.
                        g_helpStringData.Add(new StringData(int.Parse(id[i].Substring(7, 3)), data[i]));
                    }
                    else
                    {
                        g_stringData.Add(new StringData(id[i], data[i]));
                    }
                }
            }
            else
            {
                return false;
            }
        }
        return true;
    }


    //---------------------------------------
	//	文字列データの取得
	//---------------------------------------
    public static string GetStringData(string id)
    {
        // Linear search; the first entry with a matching key wins, and a missing key yields an
        // empty string.
        for (int i = 0; i < g_stringData.Count; i++)
        {
            if ((string)(g_stringData[i].id) == id)
            {
                return g_stringData[i].data;
            }
        }
        return string.Empty;
    }
    //---------------------------------------
	//	説明文字列データの取得
	//---------------------------------------
    public static string GetHelpStringData(int id)
    {
        // Same search over help entries by their parsed number, e.g. 12 for ST_HELP012.
        for (int i = 0; i < g_helpStringData.Count; i++)
        {
            if ((int)(g_helpStringData[i].id) == id)
            {
                return g_helpStringData[i].data;
            }
        }
        return string.Empty;
    }
}
