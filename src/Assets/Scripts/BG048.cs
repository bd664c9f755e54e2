/*
 * Gives ITEM_ID_PENCHI from a m_hikidashi object managed by HikidashiData, in the same pattern as
 * BG043. StartDraw resets the data and requests an automatic open when BG049_CLEAR is set and
 * BG048_OPEN is not; BG049 sets that flag just before moving here. OnClick calls KetteiSePlay only
 * when Hikidashi returns true.
 */
using UnityEngine;

public class BG048 : QuizBG
{
    public GameObject m_hikidashi;

    public GameObject m_hikidashiItem;

    protected QuizBG.HikidashiData m_hikidashiData = new QuizBG.HikidashiData();

    public BG048()
	{
	}

	public override void StartDraw()
	{
		base.StartDraw();
		m_hikidashiData.Reset();
		m_hikidashi.SetActive(false);
		if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG049_CLEAR) && !GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG048_OPEN))
		{
			m_hikidashiData.SetAutoOpen(1);
		}
	}

	// Update is called once per frame
	public void Update()
	{
		base.Update();
		m_hikidashiData.Update(m_scene, m_hikidashi, GlobalData.FLAG_ID.FLAG_ID_BG048_OPEN, GLOBAL_SE_DEFINE.GLOBAL_SE_HIKIDASHI_OPEN_NO);
	}

	public void OnClick()
	{
		if (!m_hikidashiData.Hikidashi(m_scene, 1, GlobalData.FLAG_ID.FLAG_ID_BG048_ITEM, GlobalData.FLAG_ID.FLAG_ID_BG048_OPEN, m_hikidashiItem, m_hikidashi, GameMainScene.ITEM_ID.ITEM_ID_PENCHI, GLOBAL_SE_DEFINE.GLOBAL_SE_HIKIDASHI_OPEN_NO, GLOBAL_SE_DEFINE.GLOBAL_SE_HIKIDASHI_CLOSE_NO, GameMainScene.ITEM_ID.ITEM_ID_PENCHI, 49, null, null))
		{
			return;
		}
		m_scene.KetteiSePlay();
	}
}
