/*
 * Acts only when KEY3 is the selected item: blocks clicks, plays the key sound and runs Start
 * through UseItem with FLAG_ID_BG073_CLEAR, background 72 and m_bg.
 */
using UnityEngine;

public class BG073 : QuizBG
{
	public BG049	m_bg;

	public override void StartDraw ()
	{
		base.StartDraw();
	}

	public void OnClick()
	{
		if( m_scene.GetSelectItem() == GameMainScene.ITEM_ID.ITEM_ID_KEY3 )
		{
			m_scene.ClickNG(true);
			m_scene.SEPlay( GLOBAL_SE_DEFINE.GLOBAL_SE_KEY_NO );
			StartUseItem( new UseItem( "Start", GameMainScene.ITEM_ID.ITEM_ID_KEY3, GlobalData.FLAG_ID.FLAG_ID_BG073_CLEAR, (int)GameMainScene.BG_ID.BG_ID_72, m_bg, 0.5f, false ) );
		}
		else
		{
			return;
		}
	}
};
