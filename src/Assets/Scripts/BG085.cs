/*
 * Runs a two-wheel text selection puzzle, then offers a card. Areas 0 and 1 turn the wheels. A
 * match on 9 and 11 counts only while FLAG_ID_BG014_ITEM is set, and it plays the open sound and
 * triggers Start. Update waits for the animation to end, sets FLAG_ID_BG085_CLEAR, removes CUP2,
 * restores input, enables the card area and saves. Area 2 then collects the card once.
 */
using UnityEngine;
using UnityEngine.UI;

public class BG085 : QuizBG
{
	public GameObject	m_clock;
	public GameObject m_card;
	public GameObject m_cardClick;

	int	m_ok;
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

		// After the clear, the clock is drawn on every entry, the card only until collected, and
		// the card area stays active.
		if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG085_CLEAR ) )
		{
			if( !GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG085_ITEM ) )
			{
				SetDrawObject( m_card );
			}
			SetDrawObject( m_clock );
			m_cardClick.SetActive( true );
		}
	}

	public new void Update()
	{
		base.Update();

		switch( m_ok )
		{
		case 1:
			m_ok = 2;
			break;
		case 2:
			AnimatorStateInfo	info = GetComponent< Animator >().GetCurrentAnimatorStateInfo( 0 );
			if( 1.0f <= info.normalizedTime )
			{
				GlobalData.SetFlag( GlobalData.FLAG_ID.FLAG_ID_BG085_CLEAR );
				m_scene.UnsetItemList( GameMainScene.ITEM_ID.ITEM_ID_CUP2 );
				m_ok = 0;
				m_scene.ClickNG(false);
				m_cardClick.SetActive( true );
				StartSaveData();
			}
			break;
		}
	}

	override public void NumberReset()
	{
		if( m_qsData != null ){ m_qsData.NumberReset(); }
	}

	public new void OnClick( int no )
	{
		switch( no )
		{
		case 0:
		case 1:
			m_scene.CursorSePlay();
			m_qsData.OnClick( no );
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG014_ITEM ) &&
				m_qsData.m_num[ 0 ] == 9 &&
				m_qsData.m_num[ 1 ] == 11 )
			{
				m_ok = 1;
				m_scene.SEPlay( GLOBAL_SE_DEFINE.GLOBAL_SE_HIKIDASHI_OPEN_NO );
				GetComponent< Animator >().SetTrigger("Start");
				m_scene.ClickNG(true);
			}
			// Wheel clicks return here, so they play only the cursor sound and never the confirm
			// sound.
			return;
		case 2:
			if( !GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG085_CLEAR ) || GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG085_ITEM ) ){ return; }
			HikidashiData.GetItem( m_scene, GlobalData.FLAG_ID.FLAG_ID_BG085_ITEM, m_card, GameMainScene.ITEM_ID.ITEM_ID_CARD, GameMainScene.ITEM_ID.ITEM_ID_NON );
			break;
		}
		m_scene.KetteiSePlay();
	}
};
