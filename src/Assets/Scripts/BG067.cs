/*
 * A room with four click targets: 0 to 68, 1 picks up the towel in place, 2 to BG_ID_70 and 3 to
 * 69. Exits 0 and 3 close on different flags per variant, while exit 2 and the towel are closed by
 * their own item flags.
 */
using UnityEngine;

public class BG067 : QuizBG
{
	public GameObject m_taoru;

	public override void StartDraw()
	{
		base.StartDraw();
		if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG067_ITEM)){
			SetDrawObject( m_taoru);
		}
	}
	public void OnClick( int no)
	{
		switch( no){
			case 0:
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR)){
				// Exit 0 closes on BG085_CLEAR when cleared and on BG079_CLEAR otherwise.
				if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG085_CLEAR)) return;
			}else{
				if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG079_CLEAR)) return;
			}
			m_scene.ChangeBG( 68);
			break;
			case 1:
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG067_ITEM)) return;
			SetDrawObject( m_taoru);
			HikidashiData.GetItem( m_scene, GlobalData.FLAG_ID.FLAG_ID_BG067_ITEM, null, GameMainScene.ITEM_ID.ITEM_ID_TAORU, GameMainScene.ITEM_ID.ITEM_ID_TAORU);
			// Case 1 breaks instead of returning, so the pickup also plays the confirm sound.
			break;
			case 2:
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG070_ITEM)) return;
			m_scene.ChangeBG( (int)GameMainScene.BG_ID.BG_ID_70);
			break;
			case 3:
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR)){
				if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG069_ITEM)) return;
			}else{
				// Exit 3 closes on BG069_ITEM when cleared and on BG041_CLEAR otherwise.
				if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG041_CLEAR)) return;
			}
			m_scene.ChangeBG( 69);
			break;
		}
		m_scene.KetteiSePlay();
	}
}
