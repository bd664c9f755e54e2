/*
 * A door background with three exits. If BG059 is clear, StartDraw shows the open door; when the
 * BG062 lock is clear, it plays the door sound and starts the opening sequence. Clicks 0 and 1
 * lead to 60 and 61 until BG035 is clear. Click 2 leads to the lock (62) or, once open, to 63, and
 * is blocked only when every flag listed for the variant is set.
 */
using UnityEngine;

public class BG059 : QuizBG
{
	public GameObject m_door;

	public override void StartDraw()
	{
		base.StartDraw();
		if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG059_CLEAR)){
			SetDrawObject( m_door);
		}else
		if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG062_CLEAR))
		{
			m_scene.SEPlay( GLOBAL_SE_DEFINE.GLOBAL_SE_DOOR_OPEN_NO);
			StartUseItem( new UseItem( "Start", GameMainScene.ITEM_ID.ITEM_ID_NON, GlobalData.FLAG_ID.FLAG_ID_BG059_CLEAR, 0, null, 0.5f, true));
		}
	}

	public void OnClick( int no)
	{
		switch( no){
			case 0:
			// The return also skips the confirm sound at the end.
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG035_CLEAR)) return;
			m_scene.ChangeBG( 60); break;
			case 1:
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG035_CLEAR)) return;
			m_scene.ChangeBG( 61); break;
			case 2:
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR)){
				// All five flags must be set to block click 2 in the cleared variant; the first
				// variant checks its own five.
				if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG076_CARD)
				 && GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG050_CLEAR2)
				 && GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG072_ITEM)
				 && GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG085_CLEAR)
				 && GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG069_ITEM)) return;
			}else{
				if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG008_CLEAR) && GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG066_ITEM) && GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG041_CLEAR) && GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG049_CLEAR) && GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG070_ITEM)) return;
			}
			// BG059_CLEAR decides between the opened room and the lock screen.
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG059_CLEAR))
			{
				m_scene.ChangeBG( 63);
			}else{
				m_scene.ChangeBG( 62);
			}
			break;
		}
		// Click numbers other than 0–2 still reach the confirm sound.
		m_scene.KetteiSePlay();
	}
}
