/*
 * Runs the bird-and-nest spot as a flag-driven chain: the nest item is used on the bird, then the
 * egg can be taken, and in the CLEAR run a cup can be taken instead. StartDraw shows the images
 * for the furthest state reached. OnClick moves that state on by at most one step per click.
 */
using UnityEngine;
using UnityEngine.UI;

//========================================================================

// 外！鳥と巣
public class BG014 : QuizBG
{
	public GameObject	m_egg;
	public GameObject	m_birtAndNest;
	public GameObject	m_birdOnly;
	public GameObject	m_cup;

	//========================================================================
	public override void StartDraw()
	{
		base.StartDraw();

		// CLEAR overrides every nest state: bird, nest and egg are hidden, and the cup is drawn
		// only until FLAG_ID_BG014_ITEM is set.
		if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR)){
			m_egg.SetActive(false);
			m_birtAndNest.SetActive(false);
			m_birdOnly.SetActive(false);
			if(!GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG014_ITEM)){
				SetDrawObject(m_cup);
			}
		}else if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG014_EGG_GET)){
			m_egg.SetActive(false);
			m_birtAndNest.SetActive(false);
			m_birdOnly.SetActive(false);
		}else if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG014_BIRD_NEST_CLEAR)){
			m_birtAndNest.SetActive(false);
			m_birdOnly.SetActive(false);
			SetDrawObject(m_egg);
		}else{
			SetDrawObject(m_birdOnly);
		}
	}

	//========================================================================
	public void OnClick()
	{
		if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR)){
			if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG014_ITEM)){
				return;
			}
			HikidashiData.GetItem(
					m_scene,
					GlobalData.FLAG_ID.FLAG_ID_BG014_ITEM, m_cup,
					GameMainScene.ITEM_ID.ITEM_ID_CUP2,
					GameMainScene.ITEM_ID.ITEM_ID_CUP2);
		}else{
			if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG014_EGG_GET)){
				return;
			}
			// The egg can be picked up only after BIRD_NEST_CLEAR. Before that, the TORINOSU item
			// must be selected: it blocks input and plays the "Start" sequence with no target,
			// which sets that flag. Any other selection gets info text 113.
			if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG014_BIRD_NEST_CLEAR)){
				HikidashiData.GetItem(
						m_scene,
						GlobalData.FLAG_ID.FLAG_ID_BG014_EGG_GET, m_egg,
						GameMainScene.ITEM_ID.ITEM_ID_EGG,
						GameMainScene.ITEM_ID.ITEM_ID_EGG);
			}else if(m_scene.GetSelectItem() == GameMainScene.ITEM_ID.ITEM_ID_TORINOSU){
				m_scene.ClickNG(true);
				StartUseItem(
						new UseItem("Start", GameMainScene.ITEM_ID.ITEM_ID_TORINOSU,
									GlobalData.FLAG_ID.FLAG_ID_BG014_BIRD_NEST_CLEAR, 0,
									null, 0.0f, true));
			}else{
				m_scene.SetInfoText(113);
			}
		}
		m_scene.KetteiSePlay();
	}
}
