/*
 * Handles a spot where two shampoo items are used and a card then becomes collectable. OnClick
 * starts a UseItem animation for whichever shampoo is selected. UseItemEndFunc then saves at once,
 * or, when both shampoo flags are set, triggers Start3. Update waits for Start3 to finish before
 * restoring input, enabling the card area and saving. Before FLAG_ID_CLEAR, any click only moves
 * to background 86.
 */
using UnityEngine;

public class BG076 : QuizBG
{
	public GameObject	m_shamp1;
	public GameObject	m_shamp2;
	public GameObject	m_shamp3;
	public GameObject	m_card;
	public GameObject	m_cardClick;

	/// <summary>
	/// Animation wait state: 0 is idle, 1 means the trigger fired this frame, and 2 polls the
	/// animator until normalizedTime reaches 1.
	/// </summary>
	int		m_ok;

	public override void StartDraw ()
	{
		base.StartDraw();

		bool f1 = GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG076_SHAMP1 );
		bool f2 = GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG076_SHAMP2 );
		// With both flags set, the combined object is drawn, and the card stays drawn and
		// clickable until collected.
		if( f1 && f2 )
		{
			SetDrawObject( m_shamp3 );
			if( !GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG076_CARD ) )
			{
				SetDrawObject( m_card );
				m_cardClick.SetActive( true );
			}
		}
		if( f1 ) { SetDrawObject( m_shamp1 ); }
		if( f2 ) { SetDrawObject( m_shamp2 ); }
	}

	public new void Update()
	{
		base.Update();

		switch( m_ok )
		{
		case 1:
			// Waits one frame before reading the animator state, so the read follows the Start3
			// trigger.
			m_ok = 2;
			break;
		case 2:
			AnimatorStateInfo	info = GetComponent< Animator >().GetCurrentAnimatorStateInfo( 0 );
			if( 1.0f <= info.normalizedTime )
			{
				m_ok = 0;
				m_scene.ClickNG(false);
				m_cardClick.SetActive( true );
				StartSaveData();
			}
			break;
		}
	}

	override protected void	UseItemEndFunc()
	{
		if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG076_SHAMP1 ) && GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG076_SHAMP2 ) )
		{
			m_ok = 1;
			GetComponent< Animator >().SetTrigger("Start3");
		}
		else
		{
			m_scene.ClickNG(false);
			StartSaveData();
		}
	}

	public void OnClick( int no )
	{
		if( !GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR ) )
		{
			m_scene.ChangeBG( ( int )GameMainScene.BG_ID.BG_ID_86 );
		}
		else
		{
			switch( no )
			{
			case 0:
				if( m_scene.GetSelectItem() == GameMainScene.ITEM_ID.ITEM_ID_SHAMPU1 )
				{
					m_scene.ClickNG(true);
					StartUseItem( new UseItem( "Start1", GameMainScene.ITEM_ID.ITEM_ID_SHAMPU1, GlobalData.FLAG_ID.FLAG_ID_BG076_SHAMP1 ) );
				}
				else if( m_scene.GetSelectItem() == GameMainScene.ITEM_ID.ITEM_ID_SHAMPU2 )
				{
					m_scene.ClickNG(true);
					StartUseItem( new UseItem( "Start2", GameMainScene.ITEM_ID.ITEM_ID_SHAMPU2, GlobalData.FLAG_ID.FLAG_ID_BG076_SHAMP2 ) );
				}
				else
				{
					return;
				}
				break;
			case 1:
				if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG076_SHAMP1 ) && GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG076_SHAMP2 ) && !GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG076_CARD ) )
				{
					HikidashiData.GetItem( m_scene, GlobalData.FLAG_ID.FLAG_ID_BG076_CARD, m_card, GameMainScene.ITEM_ID.ITEM_ID_CARD, GameMainScene.ITEM_ID.ITEM_ID_NON );
				}
				else
				{
					return;
				}
				break;
			}
		}
		m_scene.KetteiSePlay();
	}
};
