/*
 * Two-exit screen leading to backgrounds 25 and 26.
 */
using UnityEngine;
using UnityEngine.UI;

//========================================================================

// 洗面台
public class BG024 : QuizBG
{
	//========================================================================
	public void OnClick(int no)
	{
		// In the CLEAR run both exits close together once BG026_ITEM is set; before CLEAR they
		// never close.
		if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR)
					&& GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG026_ITEM)
		){
			return;
		}
		switch(no){
		case 0:		// リビング
			m_scene.ChangeBG(25);
			break;
		case 1:		// カード
			m_scene.ChangeBG(26);
			break;
		}
		m_scene.KetteiSePlay();
	}
}
