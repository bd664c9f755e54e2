/*
 * Accepts the TOILETTEPAPAER item once, running Start through UseItem with FLAG_ID_BG080_CLEAR,
 * m_bg and no delay. Any other item shows info text 117. The confirm sound plays either way, and
 * clicks do nothing after clearing.
 */
using UnityEngine;

public class BG080 : QuizBG
{
	public GameObject m_paper;
	public BG044		m_bg;

	public override void StartDraw ()
	{
		base.StartDraw();

		if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG080_CLEAR ) )
		{
			SetDrawObject( m_paper );
		}
	}

	public void OnClick()
	{
		if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG080_CLEAR ) ){ return; }
		if( m_scene.GetSelectItem() == GameMainScene.ITEM_ID.ITEM_ID_TOILETTEPAPAER )
		{
			m_scene.ClickNG(true);
			StartUseItem( new UseItem( "Start", GameMainScene.ITEM_ID.ITEM_ID_TOILETTEPAPAER, GlobalData.FLAG_ID.FLAG_ID_BG080_CLEAR, 0, m_bg, 0f, true ) );
		}
		else
		{
			m_scene.SetInfoText( 117 );
		}
		m_scene.KetteiSePlay();
	}
}
