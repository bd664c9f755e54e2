/*
 * Takes a four-position code entered through QuizSelectData. In FLAG_ID_CLEAR mode it uses m_text
 * labels drawn from m_q; otherwise it uses m_img. After each click, OnClick checks m_num; on a
 * match it calls ClickNG(true) and starts m_timer, and Update then sets the clear flag for the
 * current mode and moves to background 40.
 */
using UnityEngine;
using UnityEngine.UI;

public class BG041 : QuizBG
{
    private string[] m_q = new string[]
    {
		"A",
		"B",
		"C",
		"D",
		"M",
		"N",
		"O",
		"P"
    };

    private bool m_ok;

    private float m_timer;

    public GameObject[] m_img;

    public Text[] m_text;

    private QuizBG.QuizSelectData m_qsData;

    public BG041()
	{
	}

	public override void StartDraw()
	{
		base.StartDraw();
		if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR))
		{
			for (int i = 0; i < m_img.Length; i++)
			{
				m_img[i].SetActive(false);
			}
			for (int j = 0; j < m_text.Length; j++)
			{
				m_text[j].gameObject.SetActive(true);
			}
			// m_qsData is built only once and is kept across visits. The mode active on the first
			// StartDraw therefore decides which constructor is used.
			if (m_qsData == null)
			{
				m_qsData = new QuizBG.QuizSelectData(m_text, m_q);
			}
		}
		else if (m_qsData == null)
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
			// m_timer adds up deltaTime, so at 60 frames per second about 60 frames pass before
			// the switch. m_ok is then cleared so the switch happens only once.
			if (m_timer >= 1f)
			{
				if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR))
				{
					GlobalData.SetFlag(GlobalData.FLAG_ID.FLAG_ID_BG041_CLEAR2);
				}
				else
				{
					GlobalData.SetFlag(GlobalData.FLAG_ID.FLAG_ID_BG041_CLEAR);
				}
				m_scene.ChangeBG(40);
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
		if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR))
		{
			// The FLAG_ID_CLEAR mode answer is 1,0,5,3 and needs BG045_CLEAR. The other mode's
			// answer is 3,2,0,1 and needs BG062_CLEAR.
			if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG045_CLEAR) && m_qsData.m_num[0] == 1 && m_qsData.m_num[1] == 0 && m_qsData.m_num[2] == 5 && m_qsData.m_num[3] == 3)
			{
				m_timer = 0f;
				m_ok = true;
				m_scene.ClickNG(true);
			}
		}
		else if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG062_CLEAR) && m_qsData.m_num[0] == 3 && m_qsData.m_num[1] == 2 && m_qsData.m_num[2] == 0 && m_qsData.m_num[3] == 1)
		{
			m_timer = 0f;
			m_ok = true;
			m_scene.ClickNG(true);
		}
	}
}
