/*
 * Navigation screen with three exits, two of which share IsChangeBGNG as their lock. StartDraw
 * shows the dirt object exactly when BG032_TAORU is set, hiding it otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

//========================================================================

// 炭置き場
public class BG022 : QuizBG
{
	public GameObject m_yogore;

	//========================================================================
	public override void StartDraw()
	{
		base.StartDraw();
		m_yogore.SetActive(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG032_TAORU));
	}

	//========================================================================
	private bool IsChangeBGNG()
	{
		if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR)){
			if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG085_CLEAR)
					&& GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG009_CLEAR2)
					&& GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG026_ITEM)
			){
				return true;
			}
		}else if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_KANAGATA_GET)){
			return true;
		}
		return false;
	}

	//========================================================================
	public void OnClick(int no)
	{
		switch(no){
		case 0:		// 外
			if(IsChangeBGNG()) return;
			m_scene.ChangeBG(23);
			break;
		case 1:		// リビング
			if(IsChangeBGNG()) return;
			m_scene.ChangeBG(31);
			break;
		case 2:		// 二階のベランダ
			// This exit has its own lock: BG069_CLEAR after CLEAR, BG050_CLEAR before.
			if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR)){
				if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG069_CLEAR)){
					return;
				}
			}else{
				if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG050_CLEAR)){
					return;
				}
			}
			m_scene.ChangeBG(36);
			break;
		}
		// Skipped on every early return, so a locked exit makes no sound.
		m_scene.KetteiSePlay();
	}
}
