/*
 * A shelf drawer in two variants keyed on FLAG_ID_CLEAR, each with its own item object, item flag,
 * open flag and reward. StartDraw resets and hides the drawer and hides the other variant's item.
 * It arms an automatic open when that variant's puzzle flag (BG055 or BG056) is set but the open
 * flag is not. Update passes the variant's open flag and the shelf sound to the drawer every
 * frame. OnClick hands over to Hikidashi, also passing background 55 or 56.
 */
using UnityEngine;

public class BG054 : QuizBG
{
	public GameObject m_hikidashi;
	public GameObject m_hikidashiItem;
	public GameObject m_hikidashiItem2;
	protected HikidashiData m_hikidashiData = new HikidashiData();

	public override void StartDraw()
	{
		base.StartDraw();
		m_hikidashiData.Reset();
		m_hikidashi.SetActive( false);
		if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR)){
			m_hikidashiItem.SetActive( false);
			// Skipped once BG054_OPEN2 is set, so the automatic open can only fire between
			// clearing BG056 and that flag being set.
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG056_CLEAR) && !GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG054_OPEN2))
			{
				m_hikidashiData.SetAutoOpen( 1);
			}
		}else{
			m_hikidashiItem2.SetActive( false);
			// Same rule for the first variant, using BG055_CLEAR and BG054_OPEN.
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG055_CLEAR) && !GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG054_OPEN))
			{
				m_hikidashiData.SetAutoOpen( 1);
			}
		}
	}
	public void Update()
	{
		base.Update();
		if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR)){
			m_hikidashiData.Update( m_scene, m_hikidashi, GlobalData.FLAG_ID.FLAG_ID_BG054_OPEN2, GLOBAL_SE_DEFINE.GLOBAL_SE_TANA_OPEN_NO);
		}else{
			m_hikidashiData.Update( m_scene, m_hikidashi, GlobalData.FLAG_ID.FLAG_ID_BG054_OPEN, GLOBAL_SE_DEFINE.GLOBAL_SE_TANA_OPEN_NO);
		}
	}
	public void OnClick()
	{
		if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR)){
			// The cleared variant gives ITEM_ID_CARD with ITEM_ID_NON as the last item argument;
			// the first gives KEY3. A false return skips the confirm sound.
			if( !m_hikidashiData.Hikidashi( m_scene, 1, GlobalData.FLAG_ID.FLAG_ID_BG054_ITEM2, GlobalData.FLAG_ID.FLAG_ID_BG054_OPEN2, m_hikidashiItem2, m_hikidashi, GameMainScene.ITEM_ID.ITEM_ID_CARD, GLOBAL_SE_DEFINE.GLOBAL_SE_TANA_OPEN_NO, GLOBAL_SE_DEFINE.GLOBAL_SE_TANA_CLOSE_NO, GameMainScene.ITEM_ID.ITEM_ID_NON, 56)) return;
		}else{
			if( !m_hikidashiData.Hikidashi( m_scene, 1, GlobalData.FLAG_ID.FLAG_ID_BG054_ITEM, GlobalData.FLAG_ID.FLAG_ID_BG054_OPEN, m_hikidashiItem, m_hikidashi, GameMainScene.ITEM_ID.ITEM_ID_KEY3, GLOBAL_SE_DEFINE.GLOBAL_SE_TANA_OPEN_NO, GLOBAL_SE_DEFINE.GLOBAL_SE_TANA_CLOSE_NO, GameMainScene.ITEM_ID.ITEM_ID_KEY3, 55)) return;
		}

		m_scene.KetteiSePlay();
	}
}
