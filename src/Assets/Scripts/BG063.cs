/*
 * A room view that shows the nest and shampoo objects once their item flags are set, with three
 * exits: 0 to 65, 1 to 64 and 2 to 66. Each exit is refused, with no confirm sound, once the flag
 * that closes it for the current variant is set.
 */
using UnityEngine;

public class BG063 : QuizBG
{
	public GameObject m_torinosu;
	public GameObject m_shamp;

	public override void StartDraw()
	{
		base.StartDraw();
		if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG066_ITEM)){
			SetDrawObject( m_torinosu);
		}
		if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG064_ITEM)){
			SetDrawObject( m_shamp);
		}
	}
	public void OnClick( int no)
	{
		switch( no){
			case 0:
			// Exit 0 closes on BG050_CLEAR2 in the cleared variant and on BG041_CLEAR otherwise.
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR)){
				if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG050_CLEAR2)) return;
			}else{
				if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG041_CLEAR)) return;
			}
			m_scene.ChangeBG( 65);
			break;
			case 1:
			// Exit 1 closes on BG064_ITEM when cleared and on BG049_CLEAR otherwise.
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR)){
				if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG064_ITEM)) return;
			}else{
				if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG049_CLEAR)) return;
			}
			m_scene.ChangeBG( 64);
			break;
			case 2:
			// Exit 2 closes on BG066_ITEM in both variants.
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG066_ITEM)) return;
			m_scene.ChangeBG( 66); break;
		}
		m_scene.KetteiSePlay();
	}
}
