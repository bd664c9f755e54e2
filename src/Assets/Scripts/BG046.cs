/*
 * Acts as a hub that sends three clicks to backgrounds 47, 48 and 50, and treats a fourth as a
 * m_hikidashi object that gives ITEM_ID_KOMUGI. Each move is refused once its destination's item
 * flag is set; the move to 50 checks BG050_ITEM2 or BG050_ITEM depending on FLAG_ID_CLEAR.
 * HikidashiData is reset on each StartDraw and asked to open automatically when BG051_CLEAR is set
 * but BG046_OPEN is not.
 */
using UnityEngine;

public class BG046 : QuizBG
{
    public GameObject m_hikidashi;

    public GameObject m_hikidashiItem;

    protected QuizBG.HikidashiData m_hikidashiData = new QuizBG.HikidashiData();

    public BG046()
	{
	}

	public override void StartDraw()
	{
		base.StartDraw();
		m_hikidashiData.Reset();
		m_hikidashi.SetActive(false);
		if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG051_CLEAR) && !GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG046_OPEN))
		{
			m_hikidashiData.SetAutoOpen(1);
		}
	}

	// Update is called once per frame
	public void Update()
	{
		base.Update();
		// Uses the REIZOUKO open sound, matching the sounds passed to Hikidashi in case 3.
		m_hikidashiData.Update(m_scene, m_hikidashi, GlobalData.FLAG_ID.FLAG_ID_BG046_OPEN, GLOBAL_SE_DEFINE.GLOBAL_SE_REIZOUKO_OPEN_NO);
	}

	public void OnClick(int no)
	{
		switch (no)
		{
		case 0:
			if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG047_ITEM))
			{
				return;
			}
			m_scene.ChangeBG(47);
			break;
		case 1:
			if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG048_ITEM))
			{
				return;
			}
			m_scene.ChangeBG(48);
			break;
		case 2:
			if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR))
			{
				if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG050_ITEM2))
				{
					return;
				}
			}
			else if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG050_ITEM))
			{
				return;
			}
			m_scene.ChangeBG(50);
			break;
		case 3:
			if (!m_hikidashiData.Hikidashi(m_scene, 1, GlobalData.FLAG_ID.FLAG_ID_BG046_ITEM, GlobalData.FLAG_ID.FLAG_ID_BG046_OPEN, m_hikidashiItem, m_hikidashi, GameMainScene.ITEM_ID.ITEM_ID_KOMUGI, GLOBAL_SE_DEFINE.GLOBAL_SE_REIZOUKO_OPEN_NO, GLOBAL_SE_DEFINE.GLOBAL_SE_REIZOUKO_CLOSE_NO, GameMainScene.ITEM_ID.ITEM_ID_KOMUGI, 51, null, null))
			{
				return;
			}
			break;
		}
		m_scene.KetteiSePlay();
	}
}
