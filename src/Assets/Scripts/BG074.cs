/*
 * Routes three click areas to backgrounds 79, 75 and 76, refusing each once its guard flags are
 * set. The third area's guard depends on FLAG_ID_CLEAR: it checks the card flag after that flag
 * and BG049 before it. Accepted clicks play the confirm sound.
 */
using UnityEngine;

public class BG074 : QuizBG
{
	public void OnClick( int no )
	{
		switch( no )
		{
		case 0:
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG079_CLEAR ) ){ return; }
			m_scene.ChangeBG( ( int )GameMainScene.BG_ID.BG_ID_79 );
			break;
		case 1:
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG008_CLEAR ) ){ return; }
			m_scene.ChangeBG( (int)GameMainScene.BG_ID.BG_ID_75 );
			break;
		case 2:
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR ) )
			{
				if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG076_CARD ) ){ return; }
			}
			else
			{
				if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG049_CLEAR ) ){ return; }
			}
			m_scene.ChangeBG( (int)GameMainScene.BG_ID.BG_ID_76 );
			break;
		}
		m_scene.KetteiSePlay();
	}
};
