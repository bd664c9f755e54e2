/*
 * Card pickup screen. The card is drawn only in the CLEAR run while FLAG_ID_BG026_ITEM is unset. A
 * click gives ITEM_ID_CARD through HikidashiData.GetItem, with ITEM_ID_NON as the last argument.
 */
using UnityEngine;
using UnityEngine.UI;

//========================================================================

public class BG026 : QuizBG
{
	public	GameObject	m_card;

	//========================================================================
	public override void StartDraw()
	{
		base.StartDraw();

		if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR)
			&& !GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG026_ITEM)
		){
			SetDrawObject(m_card);
		}
	}

	//========================================================================
	public void OnClick()
	{
		// Gated only on the item flag, not on CLEAR; once the card is taken, clicks are ignored
		// without sound.
		if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG026_ITEM)){
			return;
		}
		HikidashiData.GetItem(
				m_scene,
				GlobalData.FLAG_ID.FLAG_ID_BG026_ITEM, m_card,
				GameMainScene.ITEM_ID.ITEM_ID_CARD,
				GameMainScene.ITEM_ID.ITEM_ID_NON);
		m_scene.KetteiSePlay();
	}
}
