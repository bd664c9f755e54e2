/*
 * Eight-slot code puzzle held in a QuizRenzokuData(8). Each click updates the slots. When
 * PATO_CLEAR is set and the slots read 0,1,0,1,1,0,1,0, input is blocked and m_ok starts a timer.
 */
using UnityEngine;
using UnityEngine.UI;

//========================================================================

public class BG019 : QuizBG
{
	private bool		m_ok;
	private float		m_timer;

	QuizRenzokuData	m_qrData = new QuizRenzokuData(8);

	// ***************************************************
	//!< 更新
	public void Update()
	{
		base.Update();
		if(m_ok){
			m_timer += Time.deltaTime;
			// After one second of accumulated deltaTime, BG019_CLEAR is set and background 18
			// shown; clearing m_ok makes this fire only once per solve.
			if(m_timer >= 1.0f){
				GlobalData.SetFlag(GlobalData.FLAG_ID.FLAG_ID_BG019_CLEAR);
				m_scene.ChangeBG(18);
				m_ok = false;
			}
		}
	}

	//============================================================
	public override void NumberReset()
	{
		m_qrData.NumberReset();
	}

	//============================================================
	public void OnClick(int no)
	{
		m_scene.CursorSePlay();

		m_qrData.OnClick(no);

		if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_PATO_CLEAR)
			&& m_qrData.m_num[0]==0
			&& m_qrData.m_num[1]==1
			&& m_qrData.m_num[2]==0
			&& m_qrData.m_num[3]==1
			&& m_qrData.m_num[4]==1
			&& m_qrData.m_num[5]==0
			&& m_qrData.m_num[6]==1
			&& m_qrData.m_num[7]==0
		){
			m_timer = 0;
			m_ok = true;
			m_scene.ClickNG(true);
		}
	}
}
