/*
 * Screen where using the towel item starts the "Start" sequence with m_bg and 0.5f, setting
 * BG032_TAORU; once that flag is set, every dirt object is drawn on each visit.
 */
using UnityEngine;
using UnityEngine.UI;

//========================================================================

// 炭置き場
public class BG032 : QuizBG
{
	public GameObject[]	m_yogore;

	public BG035		m_bg;

	//========================================================================
	public override void StartDraw()
	{
		base.StartDraw();
		if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG032_TAORU)){
			for(int i=0; i<m_yogore.Length; i++){
				SetDrawObject(m_yogore[i]);
			}
		}
	}

	//========================================================================
	public void OnClick()
	{
		// The towel check comes first, so selecting it starts the sequence even when the flag is
		// already set. With the flag set and no towel selected, the click returns silently.
		if(m_scene.GetSelectItem() == GameMainScene.ITEM_ID.ITEM_ID_TAORU){
			m_scene.ClickNG(true);
			StartUseItem(
				new UseItem("Start",
					GameMainScene.ITEM_ID.ITEM_ID_TAORU,
					GlobalData.FLAG_ID.FLAG_ID_BG032_TAORU, 0,
					m_bg, 0.5f, true));
		}else if(!GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG032_TAORU)){
			m_scene.SetInfoText(114);
		}else{
			return;
		}
		m_scene.KetteiSePlay();
	}
}
