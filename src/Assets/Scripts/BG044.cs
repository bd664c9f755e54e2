/*
 * Takes a four-position code through QuizSelectData; the answer 2,0,3,4 counts only once
 * BG080_CLEAR is set. A match calls ClickNG(true), and one second later Update sets BG044_CLEAR
 * and moves to background 43, where that flag requests BG043's automatic open.
 */
using UnityEngine;

public class BG044 : QuizBG
{
    private bool m_ok;

    private float m_timer;

    public GameObject[] m_img;

    private QuizBG.QuizSelectData m_qsData;

    public BG044()
	{
	}

	public override void StartDraw()
	{
		base.StartDraw();
		if (m_qsData == null)
		{
			m_qsData = new QuizBG.QuizSelectData(m_img);
		}
		m_qsData.Reset();
	}

	// Update is called once per frame
	public void Update()
	{
		base.Update();
		if (m_ok)
		{
			m_timer += Time.deltaTime;
			if (m_timer >= 1f)
			{
				GlobalData.SetFlag(GlobalData.FLAG_ID.FLAG_ID_BG044_CLEAR);
				m_scene.ChangeBG(43);
				m_ok = false;
			}
		}
	}

	public override void NumberReset()
	{
		if (m_qsData != null)
		{
			m_qsData.NumberReset();
		}
	}

	public void OnClick(int no)
	{
		m_scene.CursorSePlay();
		m_qsData.OnClick(no);
		if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG080_CLEAR) && m_qsData.m_num[0] == 2 && m_qsData.m_num[1] == 0 && m_qsData.m_num[2] == 3 && m_qsData.m_num[3] == 4)
		{
			m_timer = 0f;
			m_ok = true;
			m_scene.ClickNG(true);
		}
	}
}
