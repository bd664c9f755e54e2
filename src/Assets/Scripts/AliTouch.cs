using UnityEngine;

public class AliTouch {
	// Method
	// à íuÇ»Ç«Ç∆ÇÈíÜÇ…égÇ§ÇøÇ·ÇÒèàóù
	// TouchÇÃååç¿ïWÇ™CameraÇÃ¡›ºﬁÈÿ˺™Çÿ*GPU*º—•€¿º⁄∞Çìæ
	// ‹∏Ãﬂÿ≥—Ø“OÇ≈ÇÕ Screen.height ÇfixìÆìÆìc∫∞ÃﬂπﬁÇÃGameViewÇÃíl
    // ï„ÇøÇÃï˚ÇÃíl

	// Move and Touch Info
	static float m_cameraDeviceScale;	// CameraÇÃïÑóÕïœçX
	static float m_CameraSize;		// CameraÇÃì‡ïî¿›Ø∏ï⁄∞Ç™•1Ç≈ÇÕÇ»Ç¢éûÅAÇ©ÇÇ‚ïNè
	static float m_developAspect;			// ≤◊≠À÷ïùçÇ (ÿ◊èÍÇ≈égÇ§)
	static float m_screenWidth;				// ≤◊≠À÷Æ›Ûï∂éöïù (ÿ◊èÍÇ≈égÇ§)
	static float m_screenHeight;			// ≤◊≠À÷Æ›Ûï∂éöçÇ (ÿ◊èÍÇ≈égÇ§)

	// Initialize
	// Á <param name="size">Main Camera⁄∞Ä∞¿›Ø∏</param>
	// Á <param name="scale">Main Camera§«›Ωƒ</param>
	// Á <param name="developAspect">⁄Æ›º∏›∞ƒÕΩƒÆÛïùçÇ</param>
	// Á <param name="screenWidth">⁄Æ›º∏›∞ƒÕΩƒÆÛïù•Œ∞</param>
	// Á <param name="screenHeight">⁄Æ›º∏›∞ƒÕΩƒÆÛçÇ•Œ∞</param>
	public static void SetCameraData(float size, float scale, float developAspect, float screenWidth, float screenHeight) {
		m_CameraSize = size;
		m_cameraDeviceScale = scale;
		m_developAspect = developAspect;
		m_screenWidth = screenWidth;
        m_screenHeight = screenHeight;
	}

	// Touch Info
	public static bool IsTouch() {
		// ÿÁ÷∞π›∞∞¿⁄∑¿›—Ø“OÇ∑ÇÈÇ≤Ç∆Ç…ë¢íËÇµÇƒÇ¢ÇÈ
		if (Input.touchCount > 0) {
			for (int i = 0; i<Input.touchCount; i++) {
				if (Input.GetTouch(i).phase == TouchPhase.Began) {
					return true;
				}
			}
		} else if (Input.GetMouseButtonDown(0)) {
			return true;
		}
		return false;
	}

	//----------------------

	// ÿ◊√◊¿›Ø¿ºÆÛìæ
	public static Vector2 GetTouchPos(int pointerId) {
		Vector2 pos = new Vector2();
		if (pointerId < 0) {
			pos = Input.mousePosition;
		} else {
			for (int i = 0; i < Input.touchCount; i++) {
				// If no touch matches, the position stays at zero.
				if (Input.touches[i].fingerId == pointerId) {
					pos = Input.touches[i].position;
				}
			}
		}

		// î{ó¶å¯éZ
		float size = m_CameraSize * 2 / Screen.height / m_cameraDeviceScale;
		return pos * size;
	}

	// ¿›Ø¿ºÆÛì‡Ç◊¿›Æ›ËâÒì˙Ç≈Ç©ÇÈÇÊÇ§Ç…
	public static Vector2 ChangeScreenPos(Vector2 pos) {
		float size = m_CameraSize * 2 / Screen.height / m_cameraDeviceScale;
		// A scale below 1 means the device is narrower than the design. Half of the vertical
		// margin is then removed from y; otherwise half of the horizontal margin is removed from
		// x.
		if (m_cameraDeviceScale < 1f) {
			// ã≥Ç»â°î‰ÇæÇ¡ÇΩÇÁâ°ÇÃí·Ç¢ï˚ÇÕçáÇÌÇπÇÈ(cameraDeviceScaleÇÕÇ±Ç¡ÇøÇ™ë´ÇµÇƒê[Ç≥)
			pos.y -= (Screen.height - Screen.width / m_developAspect) * size / 2.0f;
		} else {
			pos.x -= (Screen.width - Screen.height * m_developAspect) * size / 2.0f;
		}
		return pos;
	}

	// ≤◊≠ÀÕﬁ€ºÆÛïœä∑
	public static Vector2 ChageGamePos(GameObject obj) {
		return ChangeGamePos(obj);
	}
	
	// ≤◊≠ÀÕﬁ€ºÆÛïœä∑
	// Á <param name="obj">ä‘óßƒﬁ€ª∞ﬁ∏</param>
	// Á <returns>§€Á∞Ãﬂ≤◊≠ÀºÆÛ</returns>
	public static Vector2 ChangeGamePos(GameObject obj) {
		// ë«±ˆœﬂÇOÇÃèÍçáÇÕΩÇ¸ÇÕÇPÇÕÇ≥ÇÒåÇÁƒÇ›Çƒ
		Vector3 pos = obj.transform.position;
		// Moves the origin to the lower-left of the design screen, matching the coordinates from
		// GetTouchPos.
		pos.x += m_screenWidth / 2.0f;
		pos.y += m_screenHeight / 2.0f;
		return pos;
	}

	//---------------------------

	// ≥›±Ø∂›≥Ø
	// Descriptoin
	// ÿÁ÷∞÷ß∞ºÆÛªÒﬁØ∏ƒÇ©ÇÁŸ›ÃﬂListÇÃÃﬂ◊∏¿ﬁ”∞Ωƒìæ
	// î€∏ÆÅEñîèÍçáÇÕ MouseButton(0 Å` 6) Ç™ÃﬂÊÇ¢ÁæƒﬁÂﬂ◊∏¿ﬁ”∞Ωƒ
	public static bool IsTouch(int pointerId) {
		// A negative id means the mouse: -1 is button 0, -2 is button 1.
		if (pointerId < 0) {
			// É}ÉEÉXÇÃèÍçá
			return Input.GetMouseButton(-1 - pointerId);
		} 
		
		// ÉﬁÇ¡ÇøÇ·Ç™ïœÇÌÇÈé¿ã@
		for (int i = 0; i<Input.touchCount; i++) {
			if (Input.touches[i].fingerId == pointerId) {
				// Any phase other than Ended, including Canceled, counts as held.
				return (Input.touches[i].phase != TouchPhase.Ended);
			}
		}
		return false;
	}
}
