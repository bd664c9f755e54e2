/*
 * Runs a drawer with one item per phase. Before FLAG_ID_CLEAR it gives CUP1 under the OPEN and
 * ITEM flags; after it, a card under OPEN2 and ITEM2, and the other phase's item object is hidden.
 * StartDraw asks for an automatic opening when BG084 has set the matching clear flag and the
 * drawer is not yet open. Update drives HikidashiData each frame with the phase's open flag.
 * OnClick plays the confirm sound only when Hikidashi returns true.
 */
using UnityEngine;
using UnityEngine.UI;

public class BG083 : QuizBG
{
	public GameObject m_hikidashi;
	public GameObject m_hikidashiItem;
	public GameObject m_hikidashiItem2;
	public BG079	m_bg;

	protected HikidashiData m_hikidashiData = new HikidashiData();

	public override void StartDraw ()
	{
		base.StartDraw();

		m_hikidashiData.Reset();
		m_hikidashi.SetActive( false );
		if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR ) )
		{
			m_hikidashiItem.SetActive( false );
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG084_CLEAR2 ) &&
				!GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG083_OPEN2 ) )
			{
				m_hikidashiData.SetAutoOpen(1);
			}
		}
		else
		{
			m_hikidashiItem2.SetActive( false );
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG084_CLEAR ) &&
				!GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG083_OPEN ) )
			{
				m_hikidashiData.SetAutoOpen(1);
			}
		}
	}

	public new void Update()
	{
		base.Update();
		if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR ) )
		{
			m_hikidashiData.Update( m_scene, m_hikidashi, GlobalData.FLAG_ID.FLAG_ID_BG083_OPEN2, GLOBAL_SE_DEFINE.GLOBAL_SE_NON_NO );
		}
		else
		{
			m_hikidashiData.Update( m_scene, m_hikidashi, GlobalData.FLAG_ID.FLAG_ID_BG083_OPEN, GLOBAL_SE_DEFINE.GLOBAL_SE_NON_NO );
		}
	}

	public new void OnClick()
	{
		if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR ) )
		{
			if( !m_hikidashiData.Hikidashi( m_scene, 1, GlobalData.FLAG_ID.FLAG_ID_BG083_ITEM2, GlobalData.FLAG_ID.FLAG_ID_BG083_OPEN2, m_hikidashiItem2, m_hikidashi, GameMainScene.ITEM_ID.ITEM_ID_CARD, GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO, GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO, GameMainScene.ITEM_ID.ITEM_ID_NON, (int)GameMainScene.BG_ID.BG_ID_84, null, null ) ){ return; }
		}
		else
		{
			if( !m_hikidashiData.Hikidashi( m_scene, 1, GlobalData.FLAG_ID.FLAG_ID_BG083_ITEM, GlobalData.FLAG_ID.FLAG_ID_BG083_OPEN, m_hikidashiItem, m_hikidashi, GameMainScene.ITEM_ID.ITEM_ID_CUP1, GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO, GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO, GameMainScene.ITEM_ID.ITEM_ID_CUP1, (int)GameMainScene.BG_ID.BG_ID_84, null, m_bg ) ){ return; }
		}

		m_scene.KetteiSePlay();
	}
};
