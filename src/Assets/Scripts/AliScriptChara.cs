/*
 * Drives one UI character: Start caches its RectTransform and local position, searches the child
 * tree depth-first for an object named "face", and collects that object's children "face1",
 * "face2"… into a zero-based array. SetFace shows the child matching a one-based face number and
 * hides the others. SetX and SetY write through the cached position. SetAnim fires an Animator
 * trigger and starts a ten-frame countdown that CheckAnim treats as busy, so a just-triggered
 * animation counts as playing before the Animator reports its new state.
 */
using UnityEngine;

public class AliScriptChara : MonoBehaviour {
	// ïœâªîªíË
	RectTransform m_rect;

	// à íuèÓïÒ
	Vector3 m_pos;

	// Étÿ°ÀÌüÕµ°πØ
	int m_animTime;

	// â¡»∏≈∞þ›Ωƒ
	public enum CHARA_FACE {
		/// <summary>
		/// Face numbers start at 1, and CHARA_FACE_MAX is one past the last face (8), so the
		/// default array holds seven slots.
		/// </summary>
		CHARA_FACE_NORMAL = 1,
		CHARA_FACE_OKORI,
		CHARA_FACE_KANASIMI1,
		CHARA_FACE_HOHOEMI,
		CHARA_FACE_NIRAMI,
		CHARA_FACE_ODOROKI,
		CHARA_FACE_NAYAMI,
		CHARA_FACE_MAX
	}

	// â¡»∏≈∞þ›Ωƒ
	GameObject[] m_face = new GameObject[(int)CHARA_FACE.CHARA_FACE_MAX - 1];


	// äJén
	void Start () {
		m_rect = GetComponent<RectTransform>();
		m_pos = m_rect.localPosition;

		// â¡»Ç™å©Ç¬Ç©ÇËÇ‹ÇπÇÒÇ≈ÇµÇΩ
		Transform face = GetFace(transform);
		if (face != null) {
			// With fewer than 8 children, face1 to face7 fill slots 0 to 6. With 10 children,
			// childs becomes 11 and face1 to face10 fill slots 0 to 9. The last slot always stays
			// null.
			int childs = (int)CHARA_FACE.CHARA_FACE_MAX;
			if (face.childCount >= childs) {
				childs = face.childCount + 1;
			}
			m_face = new GameObject[childs];

			for (int i = 1; i < childs; i++) {
				Transform f = face.Find("face" + i);
				if (f != null) {
					m_face[i - 1] = f.gameObject;
				} else {
					m_face[i - 1] = null;
				}
			}
		}

		SetFace((int)CHARA_FACE.CHARA_FACE_NORMAL);
	}

	// â¡»Ç™å©Ç¬Ç©ÇÈÇ‹Ç≈Ç’ÇÈÇ
	Transform GetFace(Transform trans) {
		// Pre-order search: each child's name is checked before descending into it, and the first
		// match wins.
		for (int i = 0; i < trans.childCount; i++) {
			Transform face = trans.GetChild(i);
			if (face.name == "face") {
				return face;
			}
			Transform transForm = GetFace(face);
			if (transForm != null) {
				return transForm;
			}
		}
		return null;
	}

	// Ãÿ∞›∞Ç∆Ç∑ÇÈ
	public void SetVisible(bool visible) {
		transform.GetChild(0).gameObject.SetActive(visible);
	}

	// X ¿ïWÇ«Çöê›íËÇ∑ÇÈ
	public void SetX(float x) {
		m_pos.x = x;
		// SetX can run before Start, so the component is fetched here. In that case m_pos starts
		// at zero, and the other axes are written as 0.
		if (m_rect == null) {
			m_rect = GetComponent<RectTransform>();
		}
		m_rect.localPosition = m_pos;
	}

	// Y ¿ïWÇ«Çöê›íËÇ∑ÇÈ
	public void SetY(float y) {
		m_pos.y = y;
		if (m_rect == null) {
			m_rect = GetComponent<RectTransform>();
		}
		m_rect.localPosition = m_pos;
	}

	// X ¿ïWÇ«Çöê›íËÇ∑ÇÈ
	public float GetX() {
		return m_pos.x;
	}

	// Y ¿ïWÇ«Çöê›íËÇ∑ÇÈ
	public float GetY() {
		return m_pos.y;
	}

	// âúêªÇ∑ÇÈè≥ï˚å¸Çê›íËÇ∑ÇÈ
	public void MovePos(int pos) {
		if (pos < 0) {
			// Passing childCount moves the character behind every sibling, to the last position.
			pos = transform.parent.childCount;
		}
		transform.SetSiblingIndex(pos);
	}

	// ÉtÿÇê›íËÇ∑ÇÈ
	public virtual void SetFace(int no) {
		// Converts the one-based number to an index. SetFace(3) shows slot 2, SetFace(0) shows
		// slot 0, and a negative number hides every face.
		if (no > 0) {
			no--;
		}

		for (int i = 0; i<m_face.Length; i++) {
			if (m_face[i] != null) {
				m_face[i].SetActive(i == no);
			}
		}
	}

	// ΩœÃﬁê›íË
	public void SetAnim(int no) {
		// A missing Animator skips the trigger, but the busy countdown is still set. SetAnim(2)
		// fires "Start2".
		Animator anim = GetComponent<Animator>();
		if (anim != null) {
			anim.SetTrigger("Start" + no);
		}
		// ‹Ç∫±∞œæ›πØÇÃÇΩÇﬂ
		m_animTime = 10;
	}

	// ΩœÃﬁÇ»Ç«ÇÃºΩΩﬁÇ›íÜÇ©ÇÃämîF
	public bool CheckAnim(int no) {
		// The number is a one-based layer. A layer outside the Animator's range is reported as not
		// busy.
		no--;
		Animator anim = GetComponent<Animator>();
		if (m_animTime > 0) {
			// Ãÿ¡«›æ›Ãﬁﬂ›
			return true;
		} else if (anim != null && (no < anim.layerCount && no >= 0)) {
			AnimatorStateInfo info = anim.GetCurrentAnimatorStateInfo(no);
			// Looping states never count as busy. A non-looping state is busy until its normalized
			// time reaches 1.
			if (info.loop) {
				return false;
			} else if (info.normalizedTime < 1.0f) {
				// ⁄∫í¿¿è
				return true;
			}
		}
		return false;
	}

	// çXêV
	void Update () {
		// Counts down once per frame.
		if (m_animTime > 0) {
			m_animTime -= 1;
		}
	}

	//----------------------------
	// ∂›ª∞ﬁê‚ìÆÇæÇØÇÃÇΩÇﬂÇÃèàóùÇ≈Ç∑
	// ∂›ª∞ﬁê‚Ç…ï ÇØÇƒΩœÃﬁÇÃêÿÇËë÷Ç¶Ç»Ç«Ç™ì˙Ç∑ÇÈ
	// çƒê∂íÜÇ…ëºÇÃê‚å√Ç≈ÉXÉLÉbÉvÇ≥ÇÍÇƒÇ‡Ç±Ç±Ç…ó¨ÇÍÇƒÇÈ
	public virtual void TextSkip() {
	}
}
