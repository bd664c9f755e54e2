/*
 * Screen with four hotspots. Three of them switch background unless a given flag is set. The game
 * machine needs the gamepad item once before it leads to background 20. StartDraw draws the pad
 * and TV only after FLAG_ID_BG015_GAME_PAD is set.
 */
using UnityEngine;
using UnityEngine.UI;

//========================================================================

// テレビとゲーム
public class BG015 : QuizBG
{
	public GameObject	m_gamePad;
	public GameObject	m_tv;

	public BG055	m_bg;
	
	//========================================================================
	public override void StartDraw()
	{
		base.StartDraw();

		if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG015_GAME_PAD)){
			SetDrawObject(m_gamePad);
			SetDrawObject(m_tv);
		}
	}

	//========================================================================
	public void OnClick(int no)
	{
		switch(no){
		case 0:		// 外
			if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG009_CLEAR)){
				return;
			}
			m_scene.ChangeBG(16);
			break;
		case 1:		// 冷蔵庫
			if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG051_CLEAR)){
				return;
			}
			m_scene.ChangeBG(17);
			break;
		case 2:		// 寝室
			if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG018_ITEM)){
				return;
			}
			m_scene.ChangeBG(18);
			break;
		case 3:		// ゲーム機
			// Closes after BG056_CLEAR in the CLEAR run, or after BG055_CLEAR otherwise.
			if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR)){
				if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG056_CLEAR)){
					return;
				}
			}else if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG055_CLEAR)){
				return;
			}
			// The first use with the gamepad selected starts the "Start" sequence with m_bg and
			// 0.5f, setting GAME_PAD. Once GAME_PAD is set, clicks go straight to background 20
			// without checking the selected item.
			if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG015_GAME_PAD)){
				m_scene.ChangeBG(20);
			}else if(m_scene.GetSelectItem() == GameMainScene.ITEM_ID.ITEM_ID_GAMEPAD){
				m_scene.ClickNG(true);
				StartUseItem(
					new UseItem("Start", GameMainScene.ITEM_ID.ITEM_ID_GAMEPAD,
						GlobalData.FLAG_ID.FLAG_ID_BG015_GAME_PAD, 0,
						m_bg, 0.5f, true));
			}else{
				m_scene.SetInfoText(115);
			}
			break;
		}
		m_scene.KetteiSePlay();
	}
}
