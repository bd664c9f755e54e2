/*
 * A six-slot selection puzzle. Each click plays the cursor sound and goes to QuizSelectData. A
 * match of 0,1,2,0,3,1 calls ClickNG(true) and starts m_timer. Once Time.deltaTime adds up to 1
 * second, Update sets FLAG_ID_BG051_CLEAR and changes to background 46.
 */
using UnityEngine;

public class BG051 : QuizBG
{
	bool m_ok;
	float m_timer;
	public GameObject[] m_img;
	QuizSelectData m_qsData;

	public override void StartDraw()
	{
		base.StartDraw();
		if( m_qsData == null) m_qsData = new QuizSelectData( m_img);
		m_qsData.Reset();
	}
	public void Update()
	{
		base.Update();
		if( m_ok){
			m_timer += Time.deltaTime;
			if( 1.0f <= m_timer){
				GlobalData.SetFlag( GlobalData.FLAG_ID.FLAG_ID_BG051_CLEAR);
				m_scene.ChangeBG( 46);
				// Clearing m_ok makes the flag and the background change happen only once.
				m_ok = false;
			}
		}
	}

	public override void NumberReset()
	{
		if( m_qsData != null) m_qsData.NumberReset();
	}

	public void OnClick( int no)
	{
		m_scene.CursorSePlay();
		m_qsData.OnClick( no);
		if( m_qsData.m_num[ 0] == 0 && m_qsData.m_num[ 1] == 1 && m_qsData.m_num[ 2] == 2 && m_qsData.m_num[ 3] == 0 && m_qsData.m_num[ 4] == 3 && m_qsData.m_num[ 5] == 1)
		{
			m_timer = 0.0f;
			m_ok = true;
			m_scene.ClickNG( true);
		}
	}
}
