/*
 * Draws the water object once FLAG_ID_BG075_CLEAR is set. Otherwise, once BG079 is cleared,
 * entering the screen plays the bath sound and runs Start through UseItem with that clear flag and
 * m_bg.
 */
using UnityEngine;

public class BG075 : QuizBG
{
	public GameObject	m_water;
	public BG008		m_bg;

	public override void StartDraw ()
	{
		base.StartDraw();

		if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG075_CLEAR ) )
		{
			SetDrawObject( m_water );
		}
		else if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG079_CLEAR ) )
		{
			m_scene.SEPlay( GLOBAL_SE_DEFINE.GLOBAL_SE_BATH_NO );
			StartUseItem( new UseItem( "Start", GameMainScene.ITEM_ID.ITEM_ID_NON, GlobalData.FLAG_ID.FLAG_ID_BG075_CLEAR, 0, m_bg, 0.5f, true ) );
		}
	}
};
