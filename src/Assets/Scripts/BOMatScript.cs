/*
 * Fades a full-screen Image. Out sets a colour at alpha 0 and fades to 1 while the image blocks
 * raycasts. In fades the current colour from 1 down to 0, then stops blocking. Update advances the
 * timer each frame, and IsEnd reports whether the active fade has finished. It starts idle as a
 * finished Out.
 */
using UnityEngine;
using UnityEngine.UI;

public class BOMatScript : MonoBehaviour {
	// ëŒè€ÇÃɂï⁄∆

	//Éuÿ√√ﬁÇÃImage
	Image m_image;

	// BlackOutéûä‘
	float m_timeMax;

	// ìIÿƒœÇÃéûä‘
	float m_timer;

	// ĿΩƒÅiBlackOutÇÕfalseÅj
	bool m_in;

	// αÃ¿
	float m_alpha = 1;

	// äJén
	void Start () {
		m_image = GetComponent<Image>();
	}

	// BlackIn
	public void In(float timer) {
		m_timeMax = timer;
		m_timer = 0;
		m_in = true;
	}

	// BlackOut
	public void BlackOut(float timer) {
		Out(timer, 0, 0, 0);
	}

	// WhiteOut
	public void WhiteOut(float timer) {
		Out(timer, 1, 1, 1);
	}

	// RGBOut
	public void Out(float timer, float r, float g, float b) {
		m_image.raycastTarget = true;
		m_timeMax = timer;
		m_timer = 0;
		m_image.color = new Color(r, g, b, 0);
		m_in = false;
	}

	// ê¨̬Í≤
	public bool IsEnd() {
		if ((!m_in && m_alpha >= 1) || (m_in && m_alpha <= 0)) {
			return true;
		}
		return false;
	}

	// çXêV
	void Update () {
		if ((!m_in && m_alpha >= 1) || (m_in && m_alpha <= 0)) {
			return;
		}
		m_timer += Time.deltaTime;
		// A zero or negative duration jumps straight to the end: full colour for Out, clear for
		// In.
		if (m_timeMax <= 0) {
			m_alpha = 1;
		} else {
			m_alpha = m_timer / m_timeMax;
			if (m_alpha > 1) {
				m_alpha = 1;
			}
		}

		if (m_in) {
			m_alpha = 1 - m_alpha;
			if (m_alpha <= 0) {
				m_image.raycastTarget = false;
			}
		}

		Color color = m_image.color;
		color.a = m_alpha;
		m_image.color = color;
	}
}
