/*
 * The same timed sequence puzzle as BG055, but with target 0,0,0,1,0,1 and no extra flag needed. A
 * match sets FLAG_ID_BG056_CLEAR after 1 second and returns to background 54.
 */
using UnityEngine;

public class BG056 : QuizBG
{
	bool m_ok;
	float m_timer;
	QuizRenzokuData m_qrData = new QuizRenzokuData( 6);

	public void Update()
	{
		base.Update();
		if( m_ok){
			m_timer += Time.deltaTime;
			if( 1.0f <= m_timer){
				GlobalData.SetFlag( GlobalData.FLAG_ID.FLAG_ID_BG056_CLEAR);
				m_scene.ChangeBG( 54);
				// Clearing m_ok stops Update from setting the flag and changing background again.
				m_ok = false;
			}
		}
	}

	public override void NumberReset()
	{
		if( m_qrData != null) m_qrData.NumberReset();
	}

	public void OnClick( int no)
	{
		m_scene.CursorSePlay();
		m_qrData.OnClick( no);
		if( m_qrData.m_num[ 0] == 0 && m_qrData.m_num[ 1] == 0 && m_qrData.m_num[ 2] == 0 && m_qrData.m_num[ 3] == 1 && m_qrData.m_num[ 4] == 0 && m_qrData.m_num[ 5] == 1)
		{
			m_timer = 0.0f;
			m_ok = true;
			m_scene.ClickNG( true);
		}
	}
}
