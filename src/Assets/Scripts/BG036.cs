/*
 * Screen where using CUKKI2 starts the "Start" sequence with the BG050 screen as m_bg, setting
 * BG036_COOKIE. StartDraw draws the clear image in the CLEAR run; otherwise it draws every cookie
 * once that flag is set.
 */
using UnityEngine;
using UnityEngine.UI;

//========================================================================

public class BG036 : QuizBG
{
	public GameObject[]	m_cookie;
	public GameObject	m_clearImg;

	public BG050		m_bg;

	//========================================================================
	public override void StartDraw()
	{
		base.StartDraw();

		if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR)){
			SetDrawObject(m_clearImg);
		}else if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG036_COOKIE)){
			for(int i=0; i<m_cookie.Length; i++){
				SetDrawObject(m_cookie[i]);
			}
		}
	}

	//========================================================================
	public void OnClick()
	{
		// Any other selection returns without sound or hint text, and the flag is not checked, so
		// the cookie item can be used again.
		if(m_scene.GetSelectItem() == GameMainScene.ITEM_ID.ITEM_ID_CUKKI2){
			m_scene.ClickNG(true);
			StartUseItem(
				new UseItem("Start",
					GameMainScene.ITEM_ID.ITEM_ID_CUKKI2,
					GlobalData.FLAG_ID.FLAG_ID_BG036_COOKIE, 0,
					m_bg, 0.5f, true));
		}else{
			return;
		}
		m_scene.KetteiSePlay();
	}
}
