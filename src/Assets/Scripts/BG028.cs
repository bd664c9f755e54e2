/*
 * Four-slot picture puzzle backed by a QuizSelectData that is built from m_img on the first
 * StartDraw and reset on every one. Each click updates the slots. When BG013_COW_CLEAR is set and
 * the slots read 0,0,3,2, input is blocked and Update, one second later, sets BG028_CLEAR and
 * changes to background 27.
 */
using UnityEngine;
using UnityEngine.UI;

//========================================================================

public class BG028 : QuizBG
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
			if(m_timer >= 1.0f){
				GlobalData.SetFlag(GlobalData.FLAG_ID.FLAG_ID_BG028_CLEAR);
				m_scene.ChangeBG(27);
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

		// Built here rather than at field initialisation, so NumberReset checks for null. OnClick
		// does not check, so it relies on StartDraw having run first.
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

		if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG013_COW_CLEAR)
			&& m_qsData.m_num[0]==0
			&& m_qsData.m_num[1]==0
			&& m_qsData.m_num[2]==3
			&& m_qsData.m_num[3]==2
		){
			m_timer = 0;
			m_ok = true;
			m_scene.ClickNG(true);
		}
	}
}
