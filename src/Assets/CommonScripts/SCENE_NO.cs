/// <summary>
/// シーン番号（ParentScene.GetSceneStringでシーン名になる）
/// </summary>
public enum SCENE_NO
{
	/// <summary>
	/// Values are implicit and count from zero in this order, so inserting a scene renumbers every
	/// scene after it.
	/// </summary>
	BOOT_SCENE_ID,			// ブート
	TITLE_SCENE_ID,			// タイトル
	GAME_MAIN_SCENE_ID,		// ゲーム
	RANKING_SCENE_ID,		// ランキング
	CREDIT_SCENE_ID,		// クレジット
	HELP_SCENE_ID,			// ヘルプ
}
