/// <summary>
/// A lock screen for KEY1. On a match it calls ClickNG(true), plays the key sound and starts
/// "Start" with FLAG_ID_BG062_CLEAR, 59 and m_bg. Other selections do nothing.
/// </summary>
public class BG062 : QuizBG
{
	/// <summary>
	/// Set in the inspector and passed into UseItem as its last argument.
	/// </summary>
	public BG041 m_bg;

	public override void StartDraw()
	{
		base.StartDraw();
	}
	public void OnClick()
	{
		if( m_scene.GetSelectItem() == GameMainScene.ITEM_ID.ITEM_ID_KEY1)
		{
			m_scene.ClickNG( true);
			m_scene.SEPlay( GLOBAL_SE_DEFINE.GLOBAL_SE_KEY_NO);
			StartUseItem( new UseItem( "Start", GameMainScene.ITEM_ID.ITEM_ID_KEY1, GlobalData.FLAG_ID.FLAG_ID_BG062_CLEAR, 59, m_bg));
		}else{
			return;
		}
	}
}
