/*
 * Drawer screen whose opening and pickup are handed to a HikidashiData helper. StartDraw resets
 * the helper and hides the drawer, then requests an automatic open if BG019 is cleared but
 * BG018_OPEN is not yet set. BG019's Update sets that flag and then calls ChangeBG(18). Update
 * feeds the helper every frame, and OnClick plays the confirm sound only when the helper returns
 * true.
 */
using UnityEngine;
using UnityEngine.UI;

//========================================================================

// 寝室
public class BG018 : QuizBG
{
	public GameObject m_hikidashi;
	public GameObject m_hikidashiItem;

	/// <summary>
	/// Reset on every StartDraw, so each visit starts from the helper's initial state.
	/// </summary>
	protected HikidashiData m_hikidashiData = new HikidashiData();

	//========================================================================
	public override void StartDraw()
	{
		base.StartDraw();
		m_hikidashiData.Reset();
		m_hikidashi.SetActive(false);
		if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG019_CLEAR) && !GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG018_OPEN)){
			m_hikidashiData.SetAutoOpen(1);
		}
	}

	// ***************************************************
	//!< 更新
	public void Update()
	{
		base.Update();
		// Given the drawer object, the BG018_OPEN flag and the open sound on each frame.
		m_hikidashiData.Update(
			m_scene,
			m_hikidashi,
			GlobalData.FLAG_ID.FLAG_ID_BG018_OPEN,
			GLOBAL_SE_DEFINE.GLOBAL_SE_HIKIDASHI_OPEN_NO
		);
	}

	//========================================================================
	public void OnClick()
	{
		// The toilet paper ID appears twice and 19 is passed as given; a false result ends the
		// click silently.
		if(!m_hikidashiData.Hikidashi(
					m_scene,
					1,
					GlobalData.FLAG_ID.FLAG_ID_BG018_ITEM,
					GlobalData.FLAG_ID.FLAG_ID_BG018_OPEN,
					m_hikidashiItem,
					m_hikidashi,
					GameMainScene.ITEM_ID.ITEM_ID_TOILETTEPAPAER,
					GLOBAL_SE_DEFINE.GLOBAL_SE_HIKIDASHI_OPEN_NO,
					GLOBAL_SE_DEFINE.GLOBAL_SE_HIKIDASHI_CLOSE_NO,
					GameMainScene.ITEM_ID.ITEM_ID_TOILETTEPAPAER,
					19
				)
		){
			return;
		}
		
		m_scene.KetteiSePlay();
	}
}
