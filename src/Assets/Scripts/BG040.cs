/*
 * Runs a scene where a m_hikidashi object is opened through HikidashiData, plus a m_water toggle
 * that is reachable only in FLAG_ID_CLEAR mode. StartDraw resets the per-visit state, Update lets
 * HikidashiData track opening under BG040_OPEN or BG040_OPEN2, and OnClick either toggles the
 * water or hands the click to Hikidashi. Using ITEM_ID_NABE while the water is on starts an item
 * animation; when it ends, UseItemEndFunc gives ITEM_ID_NABE2.
 */
using UnityEngine;

public class BG040 : QuizBG
{
    public GameObject m_hikidashi;

    public GameObject m_hikidashiItem;

    public GameObject m_water;

    public GameObject m_card;

    private bool m_waterOn;

    /// <summary>
    /// Reset at the start of each StartDraw, before any SetAutoOpen request is made.
    /// </summary>
    protected QuizBG.HikidashiData m_hikidashiData = new QuizBG.HikidashiData();

    public BG040()
	{
	}

	public override void StartDraw()
	{
		base.StartDraw();
		m_hikidashiData.Reset();
		m_hikidashi.SetActive(false);
		m_water.SetActive(false);
		m_waterOn = false;
		// Only one of the two items is hidden here: m_hikidashiItem in FLAG_ID_CLEAR mode, and
		// m_card otherwise.
		if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR))
		{
			m_hikidashiItem.SetActive(false);
		}
		else
		{
			m_card.SetActive(false);
		}
		// An automatic open is requested when the matching BG041 clear flag is set but the
		// matching open flag is not. Both checks are evaluated on every StartDraw.
		if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG041_CLEAR) && !GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG040_OPEN))
		{
			m_hikidashiData.SetAutoOpen(1);
		}
		if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG041_CLEAR2) && !GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG040_OPEN2))
		{
			m_hikidashiData.SetAutoOpen(1);
		}
	}

	// Update is called once per frame
	public void Update()
	{
		base.Update();
		if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR))
		{
			m_hikidashiData.Update(m_scene, m_hikidashi, GlobalData.FLAG_ID.FLAG_ID_BG040_OPEN2, GLOBAL_SE_DEFINE.GLOBAL_SE_HIKIDASHI_OPEN_NO);
		}
		else
		{
			m_hikidashiData.Update(m_scene, m_hikidashi, GlobalData.FLAG_ID.FLAG_ID_BG040_OPEN, GLOBAL_SE_DEFINE.GLOBAL_SE_HIKIDASHI_OPEN_NO);
		}
	}

	protected override void UseItemEndFunc()
	{
		QuizBG.HikidashiData.GetItem(m_scene, GlobalData.FLAG_ID.FLAG_ID_BG040_NABE, null, GameMainScene.ITEM_ID.ITEM_ID_NABE2, GameMainScene.ITEM_ID.ITEM_ID_NABE2);
	}

	public void OnClick(int no)
	{
		switch (no)
		{
		case 0:
			if (!GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR))
			{
				return;
			}
			// ITEM_ID_NABE can be used only while the water is on. With any other item selected,
			// this click turns the water off and calls SeAllLoopStop.
			if (m_waterOn)
			{
				if (m_scene.GetSelectItem() == GameMainScene.ITEM_ID.ITEM_ID_NABE)
				{
					m_scene.ClickNG(true);
					StartUseItem(new QuizBG.UseItem("Start", GameMainScene.ITEM_ID.ITEM_ID_NABE, GlobalData.FLAG_ID.FLAG_ID_BG040_NABE, 0, null, 0.5f, true));
					return;
				}
				m_waterOn = false;
				m_water.SetActive(m_waterOn);
				m_scene.SeAllLoopStop();
			}
			else
			{
				m_waterOn = true;
				m_water.SetActive(true);
				m_scene.SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_WATER_NO, true);
			}
			// The JAGUCHI sound plays on both toggle paths, and the case then returns without
			// KetteiSePlay.
			m_scene.SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_JAGUCHI_NO, false);
			return;
		case 1:
			if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR))
			{
				if (!m_hikidashiData.Hikidashi(m_scene, 1, GlobalData.FLAG_ID.FLAG_ID_BG040_ITEM2, GlobalData.FLAG_ID.FLAG_ID_BG040_OPEN2, m_card, m_hikidashi, GameMainScene.ITEM_ID.ITEM_ID_CARD, GLOBAL_SE_DEFINE.GLOBAL_SE_HIKIDASHI_OPEN_NO, GLOBAL_SE_DEFINE.GLOBAL_SE_HIKIDASHI_CLOSE_NO, GameMainScene.ITEM_ID.ITEM_ID_NON, 41, null, null))
				{
					return;
				}
			}
			else if (!m_hikidashiData.Hikidashi(m_scene, 1, GlobalData.FLAG_ID.FLAG_ID_BG040_ITEM, GlobalData.FLAG_ID.FLAG_ID_BG040_OPEN, m_hikidashiItem, m_hikidashi, GameMainScene.ITEM_ID.ITEM_ID_KAKIMAZE, GLOBAL_SE_DEFINE.GLOBAL_SE_HIKIDASHI_OPEN_NO, GLOBAL_SE_DEFINE.GLOBAL_SE_HIKIDASHI_CLOSE_NO, GameMainScene.ITEM_ID.ITEM_ID_KAKIMAZE, 41, null, null))
			{
				return;
			}
			break;
		}
		m_scene.KetteiSePlay();
	}
}
