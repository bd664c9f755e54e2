/*
 * Draws the clock after FLAG_ID_CLEAR and hides the shampoo object once BG081's item flag is set,
 * matching BG081's own display.
 */
using UnityEngine;

public class BG077 : QuizBG
{
	public GameObject m_clock;
	public GameObject m_shamp;

	public override void StartDraw ()
	{
		base.StartDraw();

		if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR ) )
		{
			SetDrawObject( m_clock );
		}
		if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG081_ITEM ) )
		{
			m_shamp.SetActive( false );
		}
	}

	public new void OnClick( int no )
	{
		// Area 0 leads to 81 and area 1 to 78. Each closes once its listed flags are set, and the
		// flags checked differ before and after FLAG_ID_CLEAR. Refused clicks return before the
		// confirm sound.
		switch( no )
		{
		case 0:
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR ) )
			{
				if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG083_ITEM2 ) && GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG081_ITEM ) ){ return; }
			}
			else
			{
				if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG049_CLEAR ) && GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG083_ITEM ) ){ return; }
			}
			m_scene.ChangeBG( (int)GameMainScene.BG_ID.BG_ID_81 );
			break;
		case 1:
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR ) )
			{
				if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG085_ITEM ) ){ return; }
			}
			else
			{
				if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG044_CLEAR ) && GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG078_ITEM ) ){ return; }
			}
			m_scene.ChangeBG( (int)GameMainScene.BG_ID.BG_ID_78 );
			break;
		}
		m_scene.KetteiSePlay();
	}
};
