/*
 * Two hotspots that open the detail window for BOOKC and BOOKB rather than changing background.
 */
using UnityEngine;
using UnityEngine.UI;

//========================================================================

public class BG030 : QuizBG
{
	//========================================================================
	public void OnClick(int no)
	{
		switch(no){
		case 0:		// カレンダー
			// The calendar closes after BG009_CLEAR2 in the CLEAR run, or after BG002_CLEAR
			// otherwise.
			if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR)){
				if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG009_CLEAR2)){
					return;
				}
			}else{
				if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG002_CLEAR)){
					return;
				}
			}
			m_scene.StartDetailWindow(GameMainScene.ITEM_ID.ITEM_ID_BOOKC);
			break;
		case 1:		// 本
			if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_KANAGATA_GET)){
				return;
			}
			// The book opens only while KANAGATA_GET is unset and both BG007_RIGHT_ITEM and
			// BG048_ITEM are set.
			if(!GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG007_RIGHT_ITEM)
				|| !GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG048_ITEM)
			){
				return;
			}
			m_scene.StartDetailWindow(GameMainScene.ITEM_ID.ITEM_ID_BOOKB);
			break;
		}
		m_scene.KetteiSePlay();
	}
}
