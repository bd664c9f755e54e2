/*
 * Runs a fixed chain of item uses, where each step's flag unlocks the next: KOMUGI, EGG, KAKIMAZE,
 * MENBOU, KANAGATA, and finally collecting ITEM_ID_CUKKI. StartDraw shows the object for the
 * furthest step reached. OnClick tests the flags from the last step back to the first, so only the
 * next step in the chain is offered.
 */
using UnityEngine;

public class BG042 : QuizBG
{
    public GameObject m_cookie;

    public GameObject m_kiji;

    public GameObject m_tane;

    public GameObject m_egg;

    public GameObject m_komugi;

    public GameObject m_boul;

    public BG042()
	{
	}

	public override void StartDraw()
	{
		base.StartDraw();
		if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR))
		{
			// m_rightBg is set to 45 only in FLAG_ID_CLEAR mode.
			m_rightBg = 45;
		}
		bool flag = GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG042_KAKIMAZE);
		// m_boul is hidden once BG042_KAKIMAZE is set, regardless of which stage object is drawn
		// below.
		m_boul.SetActive(!flag);
		// The stages are tested from newest to oldest, so only the latest stage's object is drawn.
		// At the EGG stage, both m_egg and m_komugi are drawn.
		if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG042_GET))
		{
			m_cookie.SetActive(false);
		}
		else if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG042_KANAGATA))
		{
			SetDrawObject(m_cookie);
		}
		else if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG042_NOBASHI))
		{
			SetDrawObject(m_kiji);
		}
		else if (flag)
		{
			SetDrawObject(m_tane);
		}
		else if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG042_EGG))
		{
			SetDrawObject(m_egg);
			SetDrawObject(m_komugi);
		}
		else if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG042_KOMUGI))
		{
			SetDrawObject(m_komugi);
		}
	}

	public void OnClick()
	{
		if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG042_GET))
		{
			return;
		}
		// Each branch accepts only the one selected item that fits the next step; any other item
		// returns without KetteiSePlay. For example, with BG042_EGG set but BG042_KAKIMAZE unset,
		// only ITEM_ID_KAKIMAZE is accepted, and Start3 then sets BG042_KAKIMAZE.
		if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG042_KANAGATA))
		{
			// The final step needs no selected item: it gives ITEM_ID_CUKKI and sets BG042_GET,
			// after which every click returns at the top of the method.
			QuizBG.HikidashiData.GetItem(m_scene, GlobalData.FLAG_ID.FLAG_ID_BG042_GET, m_cookie, GameMainScene.ITEM_ID.ITEM_ID_CUKKI, GameMainScene.ITEM_ID.ITEM_ID_CUKKI);
		}
		else if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG042_NOBASHI))
		{
			if (m_scene.GetSelectItem() != GameMainScene.ITEM_ID.ITEM_ID_KANAGATA)
			{
				return;
			}
			m_scene.ClickNG(true);
			StartUseItem(new QuizBG.UseItem("Start5", GameMainScene.ITEM_ID.ITEM_ID_KANAGATA, GlobalData.FLAG_ID.FLAG_ID_BG042_KANAGATA, 0, null, 0f, true));
		}
		else if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG042_KAKIMAZE))
		{
			if (m_scene.GetSelectItem() != GameMainScene.ITEM_ID.ITEM_ID_MENBOU)
			{
				return;
			}
			m_scene.ClickNG(true);
			StartUseItem(new QuizBG.UseItem("Start4", GameMainScene.ITEM_ID.ITEM_ID_MENBOU, GlobalData.FLAG_ID.FLAG_ID_BG042_NOBASHI, 0, null, 0f, true));
		}
		else if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG042_EGG))
		{
			if (m_scene.GetSelectItem() != GameMainScene.ITEM_ID.ITEM_ID_KAKIMAZE)
			{
				return;
			}
			m_scene.ClickNG(true);
			StartUseItem(new QuizBG.UseItem("Start3", GameMainScene.ITEM_ID.ITEM_ID_KAKIMAZE, GlobalData.FLAG_ID.FLAG_ID_BG042_KAKIMAZE, 0, null, 0f, true));
		}
		else if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG042_KOMUGI))
		{
			if (m_scene.GetSelectItem() != GameMainScene.ITEM_ID.ITEM_ID_EGG)
			{
				return;
			}
			m_scene.ClickNG(true);
			StartUseItem(new QuizBG.UseItem("Start2", GameMainScene.ITEM_ID.ITEM_ID_EGG, GlobalData.FLAG_ID.FLAG_ID_BG042_EGG, 0, null, 0f, true));
		}
		else
		{
			if (m_scene.GetSelectItem() != GameMainScene.ITEM_ID.ITEM_ID_KOMUGI)
			{
				return;
			}
			m_scene.ClickNG(true);
			StartUseItem(new QuizBG.UseItem("Start1", GameMainScene.ITEM_ID.ITEM_ID_KOMUGI, GlobalData.FLAG_ID.FLAG_ID_BG042_KOMUGI, 0, null, 0f, true));
		}
		m_scene.KetteiSePlay();
	}
}
