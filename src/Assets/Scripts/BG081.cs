/*
 * Hides the shampoo object once its item flag is set. Area 0 leads to 83 until that phase's drawer
 * item is taken: BG083_ITEM before FLAG_ID_CLEAR and BG083_ITEM2 after. Area 1 gives SHAMPU1 after
 * FLAG_ID_CLEAR; before it, area 1 leads to 82 until BG049 is cleared.
 */
using UnityEngine;

public class BG081 : QuizBG
{
	public GameObject m_shamp;

	public override void StartDraw ()
	{
		base.StartDraw();

		if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG081_ITEM ) )
		{
			m_shamp.SetActive( false );
		}
	}

	public new void OnClick( int no )
	{
		switch( no )
		{
		case 0:
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR ) )
			{
				if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG083_ITEM2 ) ){ return; }
			}
			else
			{
				if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG083_ITEM ) ){ return; }
			}
			m_scene.ChangeBG( (int)GameMainScene.BG_ID.BG_ID_83 );
			break;
		case 1:
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR ) )
			{
				if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG081_ITEM ) ){ return; }
				HikidashiData.GetItem( m_scene, GlobalData.FLAG_ID.FLAG_ID_BG081_ITEM, m_shamp, GameMainScene.ITEM_ID.ITEM_ID_SHAMPU1, GameMainScene.ITEM_ID.ITEM_ID_SHAMPU1 );
			}
			else
			{
				if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG049_CLEAR ) ){ return; }
				m_scene.ChangeBG( (int)GameMainScene.BG_ID.BG_ID_82 );
			}
			break;
		}
		m_scene.KetteiSePlay();
	}
};
