/*
 * Fills the button labels from the given choices and tells the Animator how many to show through
 * the integer "Button". A click sets it to 0, waits until that animation finishes, reports the
 * choice to AliScript, and then sets it to -1.
 */
using UnityEngine;
using UnityEngine.UI;

public class AliScriptSelectButton : MonoBehaviour {
	// ºΩŒﬁ≈∞ÃﬂÇÃREƒÇƒ
	public Text[] m_buttonText;

	// ¨≠∏ØÇÃπﬁæ›ƒ
	AliScript m_script;

	// èàóùíÜ
	bool m_animWait = false;

	// ÇOÇ©ÇÁÇ‚ÇËÇèoóÕÇ∑ÇÈ
	int m_selectNo = -1;

	// ºΩŒﬁ≈∞Ãﬂµﬂ›Ωƒ
	public void SetScript(AliScript script) {
		m_script = script;
	}

	// ìoèÍâπèo—Õ
	public void StartButton(string[] text) {
		m_selectNo = -1;
		for (int i = 0; i < m_buttonText.Length; i++) {
			if (text.Length > i) {
				m_buttonText[i].text = text[i];
			}
		}
		GetComponent<Animator>().SetInteger("Button", text.Length);
	}

	// ¡Øƒê¨∞ØÇÕ«‘ÿ›√
	public void OnClick(int no) {
		m_animWait = true;
		m_selectNo = no;
		GetComponent<Animator>().SetInteger("Button", 0);
	}

	void Start () {
	}
	
	void Update () {
		if (m_selectNo >= 0) {
			// Skips one frame after a click so that the state read below follows the Button=0
			// change.
			if (m_animWait) {
				m_animWait = false;
			} else {
				AnimatorStateInfo info = GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
				if (info.normalizedTime >= 1.0f) {
					m_script.OnSelectButtonClick(m_selectNo);
					GetComponent<Animator>().SetInteger("Button", -1);
					m_selectNo = -1;
				}
			}
		}
	}
}
