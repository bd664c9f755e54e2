/// <summary>
/// A lock screen: a click with KEY2 selected calls ClickNG(true), plays the key sound and starts
/// the "Start" use-item that sets FLAG_ID_BG053_CLEAR and goes to 52. Any other selection does
/// nothing.
/// </summary>
public class BG053 : QuizBG
{
	public override void StartDraw()
	{
		base.StartDraw();
	}
	public void OnClick()
	{
		if( m_scene.GetSelectItem() == GameMainScene.ITEM_ID.ITEM_ID_KEY2)
		{
			m_scene.ClickNG( true);
			m_scene.SEPlay( GLOBAL_SE_DEFINE.GLOBAL_SE_KEY_NO);
			StartUseItem( new UseItem( "Start", GameMainScene.ITEM_ID.ITEM_ID_KEY2, GlobalData.FLAG_ID.FLAG_ID_BG053_CLEAR, 52));
		}else{
			return;
		}
	}
}
