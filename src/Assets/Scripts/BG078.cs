/*
 * Runs a five-entry sequence puzzle driven by the m_benzaUp and m_benzaDown overlays, then offers
 * the game pad. QRCheck compares the recorded entries with a fixed pattern. On a match it sets
 * FLAG_ID_BG078_CLEAR, blocks clicks and triggers Start. Update waits for that animation to end,
 * then restores input and saves. Area 2 then collects the pad once.
 */
using UnityEngine;

public class BG078 : QuizBG
{
	public GameObject	m_clock;
	public GameObject	m_benzaUp;
	public GameObject	m_benzaDown;
	public GameObject	m_huta;
	public GameObject	m_pad;

	int		m_ok;

	QuizRenzokuData	m_qrData = new QuizRenzokuData( 5 );

	public override void StartDraw ()
	{
		base.StartDraw();

		if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR ) )
		{
			SetDrawObject( m_clock );
		}
		if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG078_CLEAR ) )
		{
			SetDrawObject( m_huta );
			if( !GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG078_ITEM ) )
			{
				SetDrawObject( m_pad );
			}
		}
		// Both overlays start hidden on every draw, so the first click on area 3 or 4 shows an
		// overlay rather than recording an entry.
		m_benzaUp.SetActive( false );
		m_benzaDown.SetActive( false );
		m_qrData.NumberReset();
	}

	public new void Update()
	{
		base.Update();

		// Same wait as BG076: state 1 skips a frame, and state 2 waits for normalizedTime to reach
		// 1 before releasing input and saving.
		switch( m_ok )
		{
		case 1:
			m_ok = 2;
			break;
		case 2:
			AnimatorStateInfo	info = GetComponent< Animator >().GetCurrentAnimatorStateInfo( 0 );
			if( 1.0f <= info.normalizedTime )
			{
				m_ok = 0;
				m_scene.ClickNG(false);
				StartSaveData();
			}
			break;
		}
	}

	private void	QRCheck()
	{
		if( m_qrData.m_num[ 0 ] == 0 &&
			m_qrData.m_num[ 1 ] == 0 &&
			m_qrData.m_num[ 2 ] == 1 &&
			m_qrData.m_num[ 3 ] == 1 &&
			m_qrData.m_num[ 4 ] == 0 )
		{
			m_scene.SEPlay( GLOBAL_SE_DEFINE.GLOBAL_SE_CLEAR_NO );
			GlobalData.SetFlag( GlobalData.FLAG_ID.FLAG_ID_BG078_CLEAR );
			m_scene.ClickNG(true);
			m_ok = 1;
			GetComponent<Animator>().SetTrigger("Start");
		}
	}

	public void OnClick( int no )
	{
		switch( no )
		{
		case 0:
			if( !GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR ) ){ return; }
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG085_ITEM ) ){ return; }
			m_scene.ChangeBG( (int)GameMainScene.BG_ID.BG_ID_85 );
			break;
		case 1:
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG044_CLEAR ) ){ return; }
			m_scene.ChangeBG( (int)GameMainScene.BG_ID.BG_ID_80 );
			break;
		case 2:
			if( !GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG078_CLEAR ) || GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG078_ITEM ) ){ return; }
			HikidashiData.GetItem( m_scene, GlobalData.FLAG_ID.FLAG_ID_BG078_ITEM, m_pad, GameMainScene.ITEM_ID.ITEM_ID_GAMEPAD, GameMainScene.ITEM_ID.ITEM_ID_GAMEPAD );
			break;
		case 3:
		case 4:
			// Each entry takes two clicks. A click on area 3 shows m_benzaUp, or on area 4 shows
			// m_benzaDown. The next click on either area hides the shown overlay, records 0 for
			// m_benzaUp or 1 for m_benzaDown, then checks. Example: clicks 3 then 4 record 0.
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG078_CLEAR ) ){ return; }
			if( m_benzaUp.activeSelf )
			{
				m_benzaUp.SetActive(false);
				m_qrData.OnClick(0);
				QRCheck();
			}
			else if( m_benzaDown.activeSelf )
			{
				m_benzaDown.SetActive(false);
				m_qrData.OnClick(1);
				QRCheck();
			}
			else if( no == 3 )
			{
				m_benzaUp.SetActive(true);
			}
			else
			{
				m_benzaDown.SetActive(true);
			}
			break;
		}
		m_scene.KetteiSePlay();
	}
};
