/*
 * Navigation screen with four exits to backgrounds 30, 24, 27 and 29, each locked by a flag, plus
 * a dirt overlay drawn once BG032_TAORU is set. Two exits choose their lock flag by whether CLEAR
 * is set; the other two use one flag in both runs. A locked exit returns before the confirm sound.
 */
using UnityEngine;
using UnityEngine.UI;

//========================================================================

// 炭置き場
public class BG023 : QuizBG
{
	public GameObject m_yogore;

	//========================================================================
	public override void StartDraw()
	{
		base.StartDraw();
		if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG032_TAORU)){
			SetDrawObject(m_yogore);
		}else{
			m_yogore.SetActive(false);
		}
	}

	//========================================================================
	public void OnClick(int no)
	{
		switch(no){
		case 0:		// お風呂
			// After CLEAR this exit closes once BG009_CLEAR2 is set; before CLEAR, once
			// KANAGATA_GET is set.
			if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR)){
				if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG009_CLEAR2)){
					return;
				}
			}else{
				if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_KANAGATA_GET)){
					return;
				}
			}
			m_scene.ChangeBG(30);
			break;
		case 1:		// 洗面台
			// Same pattern, with BG026_ITEM after CLEAR and BG008_CLEAR before.
			if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR)){
				if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG026_ITEM)){
					return;
				}
			}else{
				if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG008_CLEAR)){
					return;
				}
			}
			m_scene.ChangeBG(24);
			break;
		case 2:		// 和室
			if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG027_ITEM)){
				return;
			}
			m_scene.ChangeBG(27);
			break;
		case 3:		// それいゆ
			if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG009_CLEAR)){
				return;
			}
			m_scene.ChangeBG(29);
			break;
		}
		m_scene.KetteiSePlay();
	}
}
