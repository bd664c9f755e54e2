/*
 * Runs a six-slot image selection puzzle. OnClick passes each click to the selector and compares
 * all six values. After a match, Update counts about one second, then sets the clear flag and
 * switches to background 70.
 */
using UnityEngine;

public class BG071 : QuizBG
{
	bool m_ok;
	float m_timer;
	public GameObject[] m_img;

	QuizSelectData	m_qsData = null;

	public override void StartDraw ()
	{
		base.StartDraw();

		if( m_qsData == null )
		{
			m_qsData = new QuizSelectData( m_img );
		}
		m_qsData.Reset();
	}

	public new void Update()
	{
		base.Update();
		if( m_ok )
		{
			m_timer += Time.deltaTime;
			if( m_timer >= 1.0f )
			{
				GlobalData.SetFlag( GlobalData.FLAG_ID.FLAG_ID_BG071_CLEAR );
				m_scene.ChangeBG( (int)GameMainScene.BG_ID.BG_ID_70 );
				m_ok = false;
			}
		}
	}

	override public void NumberReset()
	{
		if( m_qsData != null ){ m_qsData.NumberReset(); }
	}

	public void OnClick( int no )
	{
		m_scene.CursorSePlay();
		// Relies on StartDraw having created m_qsData. Each match sets m_timer back to zero, so
		// the one-second wait in Update counts from the last matching click.
		m_qsData.OnClick( no );
		if( m_qsData.m_num[ 0 ] == 0 &&
			m_qsData.m_num[ 1 ] == 1 &&
			m_qsData.m_num[ 2 ] == 1 &&
			m_qsData.m_num[ 3 ] == 0 &&
			m_qsData.m_num[ 4 ] == 3 &&
			m_qsData.m_num[ 5 ] == 2 )
		{
			m_timer = 0.0f;
			m_ok = true;
			m_scene.ClickNG(true);
		}
	}
};
