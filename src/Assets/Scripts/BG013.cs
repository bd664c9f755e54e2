/*
 * Decides from saved GlobalData flags which props this screen draws and how three hotspots react
 * to clicks. StartDraw sets up the cow group and the nest group independently, each checking flags
 * from the furthest state reached back to the first one. OnClick either hands out the pot item,
 * runs a bell item sequence that sets FLAG_ID_BG013_COW_CLEAR, shows an info text or switches
 * background. Every early return skips the confirm sound at the end.
 */
using UnityEngine;
using UnityEngine.UI;

//========================================================================

public class BG013 : QuizBG
{
	public GameObject m_cow;
	public GameObject m_cowBell;
	public GameObject m_nabe;
	public GameObject m_cowClick;
	public GameObject m_birdOnly;
	public GameObject m_nestAndBird;
	public GameObject m_nest;
	public GameObject m_delEgg;
	
	/// <summary>
	/// Passed as the target object of the bell UseItem and used nowhere else in this class.
	/// </summary>
	public BG028	m_bg;

	//========================================================================
	public override void StartDraw()
	{
		base.StartDraw();

		// CLEAR is checked before COW_CLEAR, so once CLEAR is set the cow is drawn again whatever
		// the cow flag says. The pot is drawn only until FLAG_ID_BG013_ITEM is set; after that the
		// cow hotspot is switched off instead.
		if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR)){
			SetDrawObject(m_cow);
			SetDrawObject(m_cowBell);
			if(!GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG013_ITEM)){
				SetDrawObject(m_nabe);
			}else{
				m_cowClick.SetActive(false);
			}
		}else if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG013_COW_CLEAR)){
			m_cow.SetActive(false);
			if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG028_CLEAR)){
				m_cowClick.SetActive(false);
			}
		}else{
			SetDrawObject(m_cow);
		}

		// Checked from the egg state back. With EGG_GET set, the nest and removed-egg objects are
		// drawn and both bird images are hidden. With only BIRD_NEST_CLEAR set, the bird-only,
		// nest and removed-egg objects end up inactive. Otherwise only the bird is drawn.
		if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG014_EGG_GET)){
			SetDrawObject(m_nest);
			SetDrawObject(m_delEgg);

			m_birdOnly.SetActive(false);
			m_nestAndBird.SetActive(false);
		}else if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG014_BIRD_NEST_CLEAR)){
			SetDrawObject(m_nest);

			m_birdOnly.SetActive(false);
			m_nest.SetActive(false);
			m_delEgg.SetActive(false);
		}else{
			m_nest.SetActive(false);
			m_delEgg.SetActive(false);
			SetDrawObject(m_birdOnly);
		}
	}

	//========================================================================
	//========================================================================
	public void OnClick(int no)
	{
		switch(no){
		case 0:		// 牛
			// After CLEAR, the first click gives the pot through HikidashiData.GetItem and turns
			// the hotspot off; later clicks return early because BG013_ITEM is then set.
			if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR)){
				if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG013_ITEM)){
					return;
				}
				HikidashiData.GetItem(
						m_scene,
						GlobalData.FLAG_ID.FLAG_ID_BG013_ITEM, m_nabe,
						GameMainScene.ITEM_ID.ITEM_ID_NABE,
						GameMainScene.ITEM_ID.ITEM_ID_NABE);

				m_cowClick.SetActive(false);
			}else if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG028_CLEAR)){
				return;
			}else{
				// With the cow flag set, a click changes to background 21. With the bell selected,
				// ClickNG(true) blocks input and the "CowStart" sequence sets COW_CLEAR. Any other
				// selection shows info text 112.
				if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG013_COW_CLEAR)){
					m_scene.ChangeBG(21);
				}else if(m_scene.GetSelectItem() == GameMainScene.ITEM_ID.ITEM_ID_BELL){
					m_scene.ClickNG(true);
					StartUseItem(
						new UseItem("CowStart", GameMainScene.ITEM_ID.ITEM_ID_BELL,
							GlobalData.FLAG_ID.FLAG_ID_BG013_COW_CLEAR, 0,
							m_bg, 0.0f, true));
				}else{
					m_scene.SetInfoText(112);
				}
			}
			break;
		case 1:		// 鳥と巣
			if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR)){
				if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG014_ITEM)){
					return;
				}
			}else if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG014_EGG_GET)){
				return;
			}
			m_scene.ChangeBG(14);
			break;
		case 2:		// 冷蔵庫
			// After CLEAR this hotspot closes once BG056 is cleared. Before CLEAR it closes only
			// when BG051_CLEAR, BG018_ITEM and BG055_CLEAR are all set.
			if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR)){
				if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG056_CLEAR)){
					return;
				}
			}else{
				if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG051_CLEAR)
					&& GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG018_ITEM)
					&& GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG055_CLEAR)
				){
					return;
				}
			}
			m_scene.ChangeBG(15);
			break;
		}
		// Only clicks that did not return reach this, so locked hotspots stay silent; an unmatched
		// no still plays it.
		m_scene.KetteiSePlay();
	}
}
