/*
 * Drawer screen using the HikidashiData helper with the BG034 flags and the KEY2 item. StartDraw
 * resets the helper, hides the drawer and requests an automatic open when BG035_CLEAR is set but
 * BG034_OPEN is not. BG035's Update sets BG035_CLEAR just before calling ChangeBG(34). Update and
 * OnClick then drive the helper as in the other drawer screens.
 */
using UnityEngine;
using UnityEngine.UI;

//========================================================================

// 寝室
public class BG034 : QuizBG
{
	public GameObject m_hikidashi;
	public GameObject m_hikidashiItem;

	protected HikidashiData m_hikidashiData = new HikidashiData();

	//========================================================================
	public override void StartDraw()
	{
		base.StartDraw();
		m_hikidashiData.Reset();
		m_hikidashi.SetActive(false);
		if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG035_CLEAR) && !GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG034_OPEN)){
			m_hikidashiData.SetAutoOpen(1);
		}
	}

	// ***************************************************
	//!< 更新
	public void Update()
	{
		base.Update();
		m_hikidashiData.Update(
			m_scene,
			m_hikidashi,
			GlobalData.FLAG_ID.FLAG_ID_BG034_OPEN,
			GLOBAL_SE_DEFINE.GLOBAL_SE_HIKIDASHI_OPEN_NO
		);
	}

	//========================================================================
	public void OnClick()
	{
		// KEY2 appears twice and 35 is passed as given; a false return ends the click without the
		// confirm sound.
		if(!m_hikidashiData.Hikidashi(
					m_scene,
					1,
					GlobalData.FLAG_ID.FLAG_ID_BG034_ITEM,
					GlobalData.FLAG_ID.FLAG_ID_BG034_OPEN,
					m_hikidashiItem,
					m_hikidashi,
					GameMainScene.ITEM_ID.ITEM_ID_KEY2,
					GLOBAL_SE_DEFINE.GLOBAL_SE_HIKIDASHI_OPEN_NO,
					GLOBAL_SE_DEFINE.GLOBAL_SE_HIKIDASHI_CLOSE_NO,
					GameMainScene.ITEM_ID.ITEM_ID_KEY2,
					35
				)
		){
			return;
		}

		m_scene.KetteiSePlay();
	}
}
