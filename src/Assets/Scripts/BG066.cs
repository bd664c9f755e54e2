/*
 * A nest close-up. m_torinosu shows once BG066_ITEM is set. A click before that shows it and
 * passes that flag and ITEM_ID_TORINOSU to GetItem; later clicks return with no sound.
 */
using UnityEngine;

public class BG066 : QuizBG
{
	public GameObject m_torinosu;

	public override void StartDraw()
	{
		base.StartDraw();
		if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG066_ITEM)){
			SetDrawObject( m_torinosu);
		}
	}
	public void OnClick()
	{
		if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG066_ITEM)) return;
		SetDrawObject( m_torinosu);
		HikidashiData.GetItem( m_scene, GlobalData.FLAG_ID.FLAG_ID_BG066_ITEM, null, GameMainScene.ITEM_ID.ITEM_ID_TORINOSU, GameMainScene.ITEM_ID.ITEM_ID_TORINOSU);
		m_scene.KetteiSePlay();
	}
}
