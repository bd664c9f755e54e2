/*
 * A hub background with a door and three click targets. If BG052 is already clear, StartDraw shows
 * the door object. Otherwise, once the BG053 lock is clear, it plays the door sound and starts the
 * "Start" use-item sequence tied to FLAG_ID_BG052_CLEAR, with a 0.5 value.
 */
using UnityEngine;

public class BG052 : QuizBG
{
	public GameObject m_door;

	public override void StartDraw()
	{
		base.StartDraw();
		if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG052_CLEAR)){
			SetDrawObject( m_door);
		}else
		if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG053_CLEAR))
		{
			m_scene.SEPlay( GLOBAL_SE_DEFINE.GLOBAL_SE_DOOR_OPEN_NO);
			StartUseItem( new UseItem( "Start", GameMainScene.ITEM_ID.ITEM_ID_NON, GlobalData.FLAG_ID.FLAG_ID_BG052_CLEAR, 0, null, 0.5f, true));
		}
	}
	public void OnClick( int no)
	{
		switch( no){
			case 0:
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR)){
				// Click 0 is refused, with no confirm sound, only when every listed flag of the
				// active variant is set. If any one is missing, it still leads on.
				if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG083_ITEM2) && GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG081_ITEM) && GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG085_ITEM)) return;
			}else{
				if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG044_CLEAR) && GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG049_CLEAR) && GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG083_ITEM) && GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG078_ITEM)) return;
			}
			// After the door is open, click 0 leads to 77; before that it leads to 53, the key
			// lock.
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG052_CLEAR)){
				m_scene.ChangeBG( 77);
			}else{
				m_scene.ChangeBG( 53);
			}
			break;
			case 1:
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR))
			{
				// The way to 54 closes once that variant's BG054 item flag is set.
				if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG054_ITEM2)) return;
			}else{
				if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG054_ITEM)) return;
			}
			m_scene.ChangeBG( 54); break;
			case 2: m_scene.ChangeBG( 57); break;
		}
		// Any click number other than 0–2 falls through the switch and still plays the confirm
		// sound.
		m_scene.KetteiSePlay();
	}
}
