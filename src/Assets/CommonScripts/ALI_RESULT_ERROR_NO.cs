/// <summary>
/// 通信結果（サーバーのERROR_NO）
/// </summary>
public enum ALI_RESULT_ERROR_NO
{
	/// <summary>
	/// Only this value counts as success in MyBanner; any other result marks the banner as stopped.
	/// </summary>
	RESULT_ERROR_NO_NON = 0,		// エラーなし
	RESULT_ERROR_NO_NETWORK,		// 通信エラー
	RESULT_ERROR_NO_DBERROR,		// サーバーエラー
}
