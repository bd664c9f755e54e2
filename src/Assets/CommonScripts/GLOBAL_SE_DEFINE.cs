/// <summary>
/// 共通SE番号（MainSceneClassのSEクリップの並び）
/// </summary>
public enum GLOBAL_SE_DEFINE
{
	/// <summary>
	/// At -1, GetSeClip returns null, so this value plays nothing and SEPlay by number returns
	/// false.
	/// </summary>
	GLOBAL_SE_NON_NO = -1,			// なし
	/// <summary>
	/// From here on each value is an index into MainSceneClass.m_seClip, so the order must match
	/// the clip array set in the inspector.
	/// </summary>
	GLOBAL_SE_OK_NO,				// 決定
	GLOBAL_SE_CANCEL_NO,			// キャンセル
	GLOBAL_SE_CURSOR_NO,			// カーソル
	GLOBAL_SE_PAGE_NO,				// ページ送り
	GLOBAL_SE_MAGAZINE_NO,			// 本をめくる
	GLOBAL_SE_HIKIDASHI_OPEN_NO,	// 引き出しを開ける
	GLOBAL_SE_HIKIDASHI_CLOSE_NO,	// 引き出しを閉める
	GLOBAL_SE_DOOR_OPEN_NO,			// ドアを開ける
	GLOBAL_SE_TANA_OPEN_NO,			// 棚を開ける
	GLOBAL_SE_TANA_CLOSE_NO,		// 棚を閉める
	GLOBAL_SE_KEY_NO,				// 鍵
	GLOBAL_SE_CLEAR_NO,				// 正解
	GLOBAL_SE_NG_NO,				// 不正解
	GLOBAL_SE_REIZOUKO_OPEN_NO,		// 冷蔵庫を開ける
	GLOBAL_SE_REIZOUKO_CLOSE_NO,	// 冷蔵庫を閉める
	GLOBAL_SE_RENJI_OPEN_NO,		// レンジを開ける
	GLOBAL_SE_RENJI_CLOSE_NO,		// レンジを閉める
	GLOBAL_SE_WATER_NO,				// 水（ループ）
	GLOBAL_SE_JAGUCHI_NO,			// 蛇口
	GLOBAL_SE_BATH_NO,				// お風呂
}
