/*
 * Handles a m_hikidashi object with its own m_open bool instead of HikidashiData. While it is
 * closed, a click opens it unless BG047_ITEM is set. While it is open, a click uses ITEM_ID_CUKKI
 * if that item is selected, otherwise collects ITEM_ID_CUKKI2 once BG047_CLEAR is set, and
 * otherwise closes the object.
 */
using UnityEngine;

public class BG047 : QuizBG
{
    public GameObject m_hikidashi;

    public GameObject m_hikidashiItem;

    private bool m_open;

    public BG047()
	{
	}

	public override void StartDraw()
	{
		base.StartDraw();
		// m_open is reset to false on every visit, so the object always starts closed on arrival.
		m_open = false;
		m_hikidashi.SetActive(false);
		if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG047_CLEAR) && !GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG047_ITEM))
		{
			SetDrawObject(m_hikidashiItem);
		}
	}

	public void OnClick()
	{
		if (m_open)
		{
			if (m_scene.GetSelectItem() == GameMainScene.ITEM_ID.ITEM_ID_CUKKI)
			{
				m_scene.ClickNG(true);
				StartUseItem(new QuizBG.UseItem("Start", GameMainScene.ITEM_ID.ITEM_ID_CUKKI, GlobalData.FLAG_ID.FLAG_ID_BG047_CLEAR, 0, null, 0.5f, true));
			}
			else if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG047_CLEAR) && !GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG047_ITEM))
			{
				QuizBG.HikidashiData.GetItem(m_scene, GlobalData.FLAG_ID.FLAG_ID_BG047_ITEM, m_hikidashiItem, GameMainScene.ITEM_ID.ITEM_ID_CUKKI2, GameMainScene.ITEM_ID.ITEM_ID_CUKKI2);
			}
			else
			{
				m_open = false;
				m_hikidashi.SetActive(false);
				m_scene.SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_RENJI_CLOSE_NO, false);
				// Opening and closing play their own RENJI sounds and return before KetteiSePlay;
				// only the two item paths reach it.
				return;
			}
		}
		else
		{
			if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG047_ITEM))
			{
				return;
			}
			m_open = true;
			m_hikidashi.SetActive(true);
			m_scene.SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_RENJI_OPEN_NO, false);
			return;
		}
		m_scene.KetteiSePlay();
	}
}
