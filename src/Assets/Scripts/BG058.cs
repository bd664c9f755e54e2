/// <summary>
/// A lock screen: with KEY4 selected it calls ClickNG(true), plays the key sound and starts "Start"
/// with FLAG_ID_BG058_CLEAR and 57. Otherwise it does nothing.
/// </summary>
public class BG058 : QuizBG
{
	public void OnClick()
	{
		if( m_scene.GetSelectItem() == GameMainScene.ITEM_ID.ITEM_ID_KEY4)
		{
			m_scene.ClickNG( true);
			m_scene.SEPlay( GLOBAL_SE_DEFINE.GLOBAL_SE_KEY_NO);
			StartUseItem( new UseItem( "Start", GameMainScene.ITEM_ID.ITEM_ID_KEY4, GlobalData.FLAG_ID.FLAG_ID_BG058_CLEAR, 57));
		}else{
			return;
		}
	}
}
