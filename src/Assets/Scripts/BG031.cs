/*
 * Three-exit screen leading to backgrounds 33, 32 and 34. Every dirt object in m_yogore is
 * switched on or off together to match BG032_TAORU.
 */
using UnityEngine;
using UnityEngine.UI;

//========================================================================

public class BG031 : QuizBG
{
	public	GameObject[]	m_yogore;

	//========================================================================
	public override void StartDraw()
	{
		base.StartDraw();

		bool f = GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG032_TAORU);
		for(int i=0; i<m_yogore.Length; i++){
			m_yogore[i].SetActive(f);
		}
	}

	//========================================================================
	public void OnClick(int no)
	{
		switch(no){
		case 0:		// 車庫
			// Closes after BG085_CLEAR in the CLEAR run, else after BG079_CLEAR.
			if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR)){
				if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG085_CLEAR)){
					return;
				}
			}else{
				if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG079_CLEAR)){
					return;
				}
			}
			m_scene.ChangeBG(33);
			break;
		case 1:		// 裏口
			// This exit closes once BG035_CLEAR is set and the drawer exit once BG034_ITEM is set;
			// neither depends on CLEAR.
			if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG035_CLEAR)){
				return;
			}
			m_scene.ChangeBG(32);
			break;
		case 2:		// 裏口いクリックしたら出てくる引きだし
			if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG034_ITEM)){
				return;
			}
			m_scene.ChangeBG(34);
			break;
		}
		m_scene.KetteiSePlay();
	}
}
