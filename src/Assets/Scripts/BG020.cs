/*
 * Title screen. Start fills the labels from text keys, StartDraw chooses which title image to
 * hide, and OnClick fires the Start1 or Start2 trigger on this object's own Animator. The Chara
 * methods take no arguments and only set parameters on the separate m_charaAnim, holding no state
 * of their own.
 */
using UnityEngine;
using UnityEngine.UI;

//========================================================================

public class BG020 : QuizBG
{
	public	Text[]		m_text;
	public	Text		m_startText;
	public	GameObject[] m_title;
	public	GameObject	m_clearIcon;

	public	Animator	m_charaAnim;

	// ***************************************************
	//! @brief 表示開始
	protected void Start()
	{
		// タイトルの文章
		for (int i = 0; i < m_text.Length; i++){
			// Label i gets key "ST_INFO_" followed by AliNumberString(110 + i, 3, 10), so the
			// labels use consecutive numbers starting at 110.
			ParentScene.SetText(m_text[i], "ST_INFO_" + AliMain.AliNumberString(110 + i, 3, 10));
		}


		// スタートボタンの文章
		ParentScene.SetText(m_startText, "ST_TITLE001");
	}

	//========================================================================
	public override void StartDraw()
	{
		base.StartDraw();

		// m_title needs at least two entries: index 0 is hidden after CLEAR, index 1 before it.
		if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR)){
			m_title[0].SetActive(false);
			m_clearIcon.SetActive(true);
		}else{
			m_title[1].SetActive(false);
		}
	}

	//========================================================================
	public void OnClick()
	{
		m_scene.KetteiSePlay();
		// The trigger goes to the Animator on this object, not to m_charaAnim, and the sound plays
		// before it.
		Animator anim = GetComponent<Animator>();
		if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR)){
			anim.SetTrigger("Start2");
		}else{
			anim.SetTrigger("Start1");
		}
	}

	//========================================================================
	// キャラ
	public void CharaWalkOn()
	{
		// "Walk" and "Rakka" are bools that stay set until the matching Off method runs; Jump,
		// Shagami, Magic and Attack are one-shot triggers.
		m_charaAnim.SetBool("Walk", true);
	}

	//========================================================================
	public void CharaWalkOff()
	{
		m_charaAnim.SetBool("Walk", false);
	}

	//========================================================================
	public void CharaJump()
	{
		m_charaAnim.SetTrigger("Jump");
	}

	//========================================================================
	public void CharaShagami()
	{
		m_charaAnim.SetTrigger("Shagami");
	}

	//========================================================================
	public void CharaMagic()
	{
		m_charaAnim.SetTrigger("Magic");
	}

	//========================================================================
	public void CharaAttack()
	{
		m_charaAnim.SetTrigger("Attack");
	}

	//========================================================================
	public void CharaRakkaOn()
	{
		m_charaAnim.SetBool("Rakka", true);
	}

	//========================================================================
	public void CharaRakkaOff()
	{
		m_charaAnim.SetBool("Rakka", false);
	}
}
