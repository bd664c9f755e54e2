/*
 * Runs the boot sequence as a phase machine. Start sets up ads and global data. Update then waits
 * for GlobalData.IsLoad, starts loading saved data and polls CheckLoadData. A result of -1 opens a
 * yes/no window, where button 0 saves and starts BlackOut; a result of 1 skips straight ahead.
 * Once IsBWOIEnd reports true, the saved BGM, SE and frame-rate settings are applied and the title
 * scene is requested.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BootScene : ParentScene
{
	// Use this for initialization
	new protected void Start ()
	{
		base.Start();
		AdInit();

		GlobalData.Init();
		m_phase = BOOT_SCENE_PHASE.BOOT_SCENE_INIT_PHASE;
	}

	enum BOOT_SCENE_PHASE
	{
		BOOT_SCENE_INIT_PHASE,			// 初期化
		BOOT_SCENE_LOAD_WAIT_PHASE,		// セーブロード検出中
		BOOT_SCENE_END_CHECK_WAIT_PHASE	= 50,	// 終了確認待ち
	}

	private BOOT_SCENE_PHASE	m_phase;

	// Update is called once per frame
	protected void Update ()
	{
		switch( m_phase )
		{
		case BOOT_SCENE_PHASE.BOOT_SCENE_INIT_PHASE:
			{
				if( GlobalData.IsLoad() )
				{
					SetText( "InitText", "ST_TITLE003" );
					StartLoadData();
					m_phase++;
				}
			}
			break;
		case BOOT_SCENE_PHASE.BOOT_SCENE_LOAD_WAIT_PHASE:
			{
				// Any result other than -1 or 1 keeps this phase, so polling continues on the next
				// frame.
				int	r = CheckLoadData();
				if( r == -1 )
				{
					SetLoadingVisible( false );
					StartYNWindow( GlobalData.GetStringData( "ST_BOOT001" ) );
					m_phase++;
					BWIn( 0.5f );
				}
				else if( r == 1 )
				{
					m_phase = BOOT_SCENE_PHASE.BOOT_SCENE_LOAD_WAIT_PHASE + 2;
				}
			}
			break;
		case BOOT_SCENE_PHASE.BOOT_SCENE_LOAD_WAIT_PHASE + 1:
			if( GetWindowSelectButton() == 0 )
			{
				// はい
				StartSaveData();
				BlackOut( 0.5f );
				m_phase++;
			}
			break;
		case BOOT_SCENE_PHASE.BOOT_SCENE_LOAD_WAIT_PHASE + 2:
			{
				if( IsBWOIEnd() )
				{
					// BGM.SE設定を反映する
					bool	bBGM = GlobalData.GetBGM();
					SetBGMVolume( bBGM ? 1 : 0 );
					bool	bSE = GlobalData.GetSE();
					SetSEVolume( bSE ? 1 : 0 );
					SetFps( GlobalData.GetFps() );
					NextScene( SCENE_NO.TITLE_SCENE_ID );
					// LOAD_WAIT + 3 (value 4) matches no case, so Update does nothing from here
					// on.
					m_phase = BOOT_SCENE_PHASE.BOOT_SCENE_LOAD_WAIT_PHASE + 3;
				}
			}
			break;
		}
	}
}
