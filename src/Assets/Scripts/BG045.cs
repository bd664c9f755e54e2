/*
 * Accepts ITEM_ID_NABE2 to set BG045_CLEAR, then fires the Animator's LoopStart trigger. It does
 * this when the item animation ends, and again after drawing on any later visit. m_bg, the BG041
 * scene, is passed into the UseItem, and BG041 accepts its FLAG_ID_CLEAR mode answer only after
 * BG045_CLEAR is set.
 */
using UnityEngine;

public class BG045 : QuizBG
{
    public GameObject m_nabe;

    public BG041 m_bg;

	public BG045()
	{
	}

	public override void StartDraw()
	{
		base.StartDraw();
		if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG045_CLEAR))
		{
			SetDrawObject(m_nabe);
		}
	}

	public override void ActiveAfterDraw()
	{
		if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG045_CLEAR))
		{
			GetComponent<Animator>().SetTrigger("LoopStart");
		}
	}

	protected override void UseItemEndFunc()
	{
		GetComponent<Animator>().SetTrigger("LoopStart");
	}

	public void OnClick()
	{
		if (m_scene.GetSelectItem() == GameMainScene.ITEM_ID.ITEM_ID_NABE2)
		{
			m_scene.ClickNG(true);
			StartUseItem(new QuizBG.UseItem("Start", GameMainScene.ITEM_ID.ITEM_ID_NABE2, GlobalData.FLAG_ID.FLAG_ID_BG045_CLEAR, 0, m_bg, 0.5f, true));
		}
		else
		{
			return;
		}
		m_scene.KetteiSePlay();
	}
}
