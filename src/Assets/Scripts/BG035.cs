/*
 * Twelve-slot picture puzzle on a QuizSelectData, solvable only once BG032_TAORU is set. A solving
 * click blocks input. Update, one second later, sets BG035_CLEAR and changes to background 34,
 * whose StartDraw in BG034 checks that flag for the auto-open.
 */
using UnityEngine;
using UnityEngine.UI;

//========================================================================

public class BG035 : QuizBG
{
	private bool		m_ok;
	private float		m_timer;

	// ***************************************************
	//!< 更新
	public void Update()
	{
		base.Update();
		if(m_ok){
			m_timer += Time.deltaTime;
			// m_ok is cleared after firing, so the flag and background change happen once per
			// solve.
			if(m_timer >= 1.0f){
				GlobalData.SetFlag(GlobalData.FLAG_ID.FLAG_ID_BG035_CLEAR);
				m_scene.ChangeBG(34);
				m_ok = false;
			}
		}
	}

	public	GameObject[]	m_img;

	QuizSelectData	m_qsData;

	//========================================================================
	public override void StartDraw()
	{
		base.StartDraw();

		// Created on the first StartDraw from m_img; OnClick dereferences it without a null check.
		if(m_qsData == null){
			m_qsData = new QuizSelectData(m_img);
		}
		m_qsData.Reset();

	}

	//============================================================
	public override void NumberReset()
	{
		if(m_qsData != null){
			m_qsData.NumberReset();
		}
	}

	//============================================================
	public void OnClick(int no)
	{
		m_scene.CursorSePlay();

		m_qsData.OnClick(no);

		// The check runs after every click, so the first click that makes all twelve slots read
		// 0,1,1,0,1,0,1,1,1,0,0,0 starts the timer.
		if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG032_TAORU)
			&& m_qsData.m_num[0]==0
			&& m_qsData.m_num[1]==1
			&& m_qsData.m_num[2]==1
			&& m_qsData.m_num[3]==0
			&& m_qsData.m_num[4]==1
			&& m_qsData.m_num[5]==0
			&& m_qsData.m_num[6]==1
			&& m_qsData.m_num[7]==1
			&& m_qsData.m_num[8]==1
			&& m_qsData.m_num[9]==0
			&& m_qsData.m_num[10]==0
			&& m_qsData.m_num[11]==0
		){
			m_timer = 0;
			m_ok = true;
			m_scene.ClickNG(true);
		}
	}
}
