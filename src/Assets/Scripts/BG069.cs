/*
 * An order puzzle with bins that only responds in the FLAG_ID_CLEAR variant. A bin click shows
 * that bin and adds its index to m_order; repeated bins are ignored. When every bin has been
 * clicked, the order 0,2,1,3 shows the card, sets BG069_CLEAR, plays the clear sound and saves the
 * game. Any other order hides all bins and plays the NG sound. A click number not below the bin
 * count takes the card after the solve.
 */
using UnityEngine;

public class BG069 : QuizBG
{
	public GameObject[] m_bin;
	public GameObject m_card;
	int[] m_order;
	int m_num;

	public override void StartDraw()
	{
		base.StartDraw();
		// Sized from m_bin on first draw. The check at the end reads four entries, so at least
		// four bins are needed.
		if( m_order == null) m_order = new int[ m_bin.Length];
		// Bins and card start shown only when the puzzle is solved and the card not yet taken.
		bool bClear = GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG069_CLEAR) && !GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG069_ITEM);
		for( int i=0;i<m_bin.Length;i++){
			m_bin[ i].SetActive( bClear);
			// -1 marks an empty slot, so it never equals a real bin index in the duplicate check.
			m_order[ i] = -1;
		}
		m_card.SetActive( bClear);
		m_num = 0;
	}
	public void OnClick( int no)
	{
		if( !GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR)) return;
		if( no < m_bin.Length){
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG069_CLEAR)) return;
			for( int i=0;i<m_order.Length;i++){
				if( m_order[ i] == no) return;
			}
			m_order[ m_num] = no;
			m_bin[ no].SetActive( true);
			m_num++;
			// For example, clicks 0,2,1,3 bring m_num to 4, which triggers the check.
			if( m_order.Length <= m_num){
				if( m_order[ 0] == 0 && m_order[ 1] == 2 && m_order[ 2] == 1 && m_order[ 3] == 3){
					m_card.SetActive( true);
					GlobalData.SetFlag( GlobalData.FLAG_ID.FLAG_ID_BG069_CLEAR);
					m_scene.SEPlay( GLOBAL_SE_DEFINE.GLOBAL_SE_CLEAR_NO);
					m_scene.StartGameSave();
				}else{
					for( int i=0;i<m_bin.Length;i++){
						m_bin[ i].SetActive( false);
						m_order[ i] = -1;
					}
					m_num = 0;
					m_scene.SEPlay( GLOBAL_SE_DEFINE.GLOBAL_SE_NG_NO);
				}
				// Both outcomes return before the confirm sound; the clear or NG sound plays
				// instead.
				return;
			}
		}else{
			// The card can be taken only after the solve, and only while BG069_ITEM is unset.
			if( !GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG069_CLEAR) || GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG069_ITEM)) return;
			HikidashiData.GetItem( m_scene, GlobalData.FLAG_ID.FLAG_ID_BG069_ITEM, m_card, GameMainScene.ITEM_ID.ITEM_ID_CARD, GameMainScene.ITEM_ID.ITEM_ID_NON);
		}
		m_scene.KetteiSePlay();
	}
}
