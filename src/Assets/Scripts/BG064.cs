/*
 * A shampoo close-up. StartDraw shows m_shamp once BG064_ITEM is set, and a click hands over
 * ITEM_ID_SHAMPU2 only in the FLAG_ID_CLEAR variant.
 */
using UnityEngine;

public class BG064 : QuizBG
{
	public GameObject m_shamp;
	public override void StartDraw()
	{
		base.StartDraw();
		if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG064_ITEM)){
			SetDrawObject( m_shamp);
		}
	}
	public void OnClick()
	{
		// This guard relies on BG064_ITEM, the same flag passed to GetItem. The click returns
		// without the confirm sound outside the cleared variant or once that flag is set.
		if( !GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR) || GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG064_ITEM)) return;
		SetDrawObject( m_shamp);
		HikidashiData.GetItem( m_scene, GlobalData.FLAG_ID.FLAG_ID_BG064_ITEM, null, GameMainScene.ITEM_ID.ITEM_ID_SHAMPU2, GameMainScene.ITEM_ID.ITEM_ID_SHAMPU2);
		m_scene.KetteiSePlay();
	}
}
