/*
 * Runs a four-button selection puzzle and a drawer on one background, in two variants chosen by
 * FLAG_ID_CLEAR. StartDraw builds the QuizSelectData from m_img on first use and shows or hides
 * objects by the variant's clear flag. It then resets both the puzzle and the drawer state. Clicks
 * 0–3 go to the puzzle. When m_num matches the variant's target, OnClick calls ClickNG(true) and
 * SetAutoOpen(1) on the drawer data, which Update drives every frame with the same variant's clear
 * flag. Every other click number goes to the drawer's Hikidashi handler.
 */
using UnityEngine;

public class BG050 : QuizBG
{
	public GameObject m_hikidashi;
	public GameObject m_hikidashiItem;
	public GameObject m_clearClick;
	public GameObject m_card;
	public GameObject[] m_img;
	/// <summary>
	/// Null until the first StartDraw builds it, which is why NumberReset checks for null.
	/// </summary>
	QuizSelectData m_qsData;
	protected HikidashiData m_hikidashiData = new HikidashiData();

	public override void StartDraw()
	{
		base.StartDraw();
		if( m_qsData == null) m_qsData = new QuizSelectData( m_img);
		// The cleared variant shows m_clearClick only after CLEAR2 and hides the first variant's
		// drawer item. The first variant uses BG050_CLEAR and hides the card instead.
		if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR)){
			m_clearClick.SetActive( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG050_CLEAR2));
			m_hikidashiItem.SetActive( false);
		}else{
			m_clearClick.SetActive( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG050_CLEAR));
			m_card.SetActive( false);
		}
		// Both resets run on every StartDraw, not only when the puzzle data is first created.
		m_qsData.Reset();
		m_hikidashiData.Reset();
		m_hikidashi.SetActive( false);
	}
	public void Update()
	{
		base.Update();
		if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR)){
			m_hikidashiData.Update( m_scene, m_hikidashi, GlobalData.FLAG_ID.FLAG_ID_BG050_CLEAR2, GLOBAL_SE_DEFINE.GLOBAL_SE_HIKIDASHI_OPEN_NO);
		}else{
			m_hikidashiData.Update( m_scene, m_hikidashi, GlobalData.FLAG_ID.FLAG_ID_BG050_CLEAR, GLOBAL_SE_DEFINE.GLOBAL_SE_HIKIDASHI_OPEN_NO);
		}
	}

	public override void NumberReset()
	{
		if( m_qsData != null) m_qsData.NumberReset();
	}

	public void OnClick( int no)
	{
		// Only 0–3 are puzzle buttons; any other value, including a negative one, takes the drawer
		// branch.
		if( no >= 0 && no < 4){
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR)){
				// Once this variant is clear, puzzle clicks return before the confirm sound.
				if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG050_CLEAR2)) return;

				m_qsData.OnClick( no);
				// The cleared variant's target is 0,1,2,2, checked after every click.
				if( m_qsData.m_num[ 0] == 0 && m_qsData.m_num[ 1] == 1 && m_qsData.m_num[ 2] == 2 && m_qsData.m_num[ 3] == 2)
				{
					m_scene.ClickNG( true);
					m_hikidashiData.SetAutoOpen( 1);
					m_clearClick.SetActive( true);
				}
			}else{
				if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG050_CLEAR)) return;

				m_qsData.OnClick( no);
				// The first variant also needs FLAG_ID_BG036_COOKIE, and its target is 3,1,0,2.
				if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG036_COOKIE)
				&& m_qsData.m_num[ 0] == 3 && m_qsData.m_num[ 1] == 1 && m_qsData.m_num[ 2] == 0 && m_qsData.m_num[ 3] == 2)
				{
					m_scene.ClickNG( true);
					m_hikidashiData.SetAutoOpen( 1);
					m_clearClick.SetActive( true);
				}
			}
		}else{
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR)){
				// The cleared variant hands over m_card as ITEM_ID_CARD. The first variant hands
				// over m_hikidashiItem with KEY4 in both item slots. A false return skips the
				// confirm sound.
				if( !m_hikidashiData.Hikidashi( m_scene, 1, GlobalData.FLAG_ID.FLAG_ID_BG050_ITEM2, GlobalData.FLAG_ID.FLAG_ID_BG050_CLEAR2, m_card, m_hikidashi, GameMainScene.ITEM_ID.ITEM_ID_CARD, GLOBAL_SE_DEFINE.GLOBAL_SE_HIKIDASHI_OPEN_NO, GLOBAL_SE_DEFINE.GLOBAL_SE_HIKIDASHI_CLOSE_NO)) return;
			}else{
				if( !m_hikidashiData.Hikidashi( m_scene, 1, GlobalData.FLAG_ID.FLAG_ID_BG050_ITEM, GlobalData.FLAG_ID.FLAG_ID_BG050_CLEAR, m_hikidashiItem, m_hikidashi, GameMainScene.ITEM_ID.ITEM_ID_KEY4, GLOBAL_SE_DEFINE.GLOBAL_SE_HIKIDASHI_OPEN_NO, GLOBAL_SE_DEFINE.GLOBAL_SE_HIKIDASHI_CLOSE_NO, GameMainScene.ITEM_ID.ITEM_ID_KEY4)) return;
			}
		}
		// Reached after any in-range puzzle click that was not blocked, whether it matched or not,
		// and after a drawer call that returned true.
		m_scene.KetteiSePlay();
	}
}
