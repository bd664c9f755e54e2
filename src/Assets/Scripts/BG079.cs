/*
 * Runs a two-wheel text selection puzzle over twelve labels each: 00 to 11, and 00 to 55 in steps
 * of five. A match counts only while FLAG_ID_BG083_ITEM is set. About a second later Update
 * removes CUP1, sets FLAG_ID_BG079_CLEAR and moves to background 75, where BG075 reacts to that
 * flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class BG079 : QuizBG
{
	bool		m_ok;
	float		m_timer;

	QuizSelectData	m_qsData = null;

	public Text[]	m_text;

	public override void StartDraw ()
	{
		base.StartDraw();

		if( m_qsData == null )
		{
			string[][] words = new string[2][];
			words[ 0 ] = new string[] { "00", "01", "02", "03", "04", "05", "06", "07", "08", "09", "10", "11" };
			words[ 1 ] = new string[] { "00", "05", "10", "15", "20", "25", "30", "35", "40", "45", "50", "55" };
			m_qsData = new QuizSelectData( m_text, words );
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
				m_scene.UnsetItemList( GameMainScene.ITEM_ID.ITEM_ID_CUP1 );
				GlobalData.SetFlag( GlobalData.FLAG_ID.FLAG_ID_BG079_CLEAR );
				m_scene.ChangeBG( (int)GameMainScene.BG_ID.BG_ID_75 );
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
		m_qsData.OnClick( no );
		if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG083_ITEM ) &&
			m_qsData.m_num[ 0 ] == 10 &&
			m_qsData.m_num[ 1 ] == 7 )
		{
			m_timer = 0.0f;
			m_ok = true;
			m_scene.ClickNG(true);
		}
	}
};
