/*
 * Shows a room screen whose contents follow progress flags. StartDraw resets and hides the drawer.
 * It then shows the open door, or, once BG073 has set its clear flag, plays the door sound and
 * runs Start through UseItem with FLAG_ID_BG072_CLEAR. OnClick routes clicks to other backgrounds
 * or to the drawer; early returns skip the confirm sound.
 */
using UnityEngine;

public class BG072 : QuizBG
{
	public GameObject m_hikidashi;
	public GameObject m_hikidashiItem;
	public GameObject m_crearClick;
	public GameObject m_door;

	protected HikidashiData m_hikidashiData = new HikidashiData();

	public override void StartDraw ()
	{
		base.StartDraw();

		// The extra click area is active only after FLAG_ID_CLEAR and until this screen's item
		// flag is set.
		m_crearClick.SetActive( (GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR ) && !GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG072_ITEM )) );
		m_hikidashiData.Reset();
		m_hikidashi.SetActive( false );

		if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG072_CLEAR ) )
		{
			SetDrawObject( m_door );
		}
		else if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG073_CLEAR ) )
		{
			m_scene.SEPlay( GLOBAL_SE_DEFINE.GLOBAL_SE_DOOR_OPEN_NO );
			StartUseItem( new UseItem( "Start", GameMainScene.ITEM_ID.ITEM_ID_NON, GlobalData.FLAG_ID.FLAG_ID_BG072_CLEAR, 0, null, 0.5f, true ) );
		}
	}

	public void OnClick( int no )
	{
		switch( no )
		{
		case 0:
			m_scene.ChangeBG( ( int )GameMainScene.BG_ID.BG_ID_37 );
			break;
		case 1:
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR ) )
			{
				if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG076_CARD ) ){ return; }
				m_scene.ChangeBG( (int)GameMainScene.BG_ID.BG_ID_74 );
			}
			else
			{
				// Before FLAG_ID_CLEAR, this exit closes once BG008 and BG049 are both cleared.
				// Otherwise it leads to 74 if the door flag is set, or to 73, where BG073 takes
				// KEY3.
				if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG008_CLEAR ) && GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG049_CLEAR ) ){ return; }
				if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG072_CLEAR ) )
				{
					m_scene.ChangeBG( (int)GameMainScene.BG_ID.BG_ID_74 );
				}
				else
				{
					m_scene.ChangeBG( (int)GameMainScene.BG_ID.BG_ID_73 );
				}
			}
			break;
		case 2:
			if( !GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR ) ){ return; }
			// A false result from Hikidashi returns early, so no confirm sound plays.
			if( !m_hikidashiData.Hikidashi( m_scene, 1, GlobalData.FLAG_ID.FLAG_ID_BG072_ITEM, GlobalData.FLAG_ID.FLAG_ID_CLEAR, m_hikidashiItem, m_hikidashi, GameMainScene.ITEM_ID.ITEM_ID_CARD, GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO, GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO, GameMainScene.ITEM_ID.ITEM_ID_NON, 0, null, null ) ){ return; }
			break;
		}
		m_scene.KetteiSePlay();
	}
};
