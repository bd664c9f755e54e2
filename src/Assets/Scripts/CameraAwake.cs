/*
 * The first camera to Awake becomes the shared main camera, and its orthographic size becomes the
 * baseline. Later cameras copy the main camera's size. SetMainCamera compares the device aspect
 * with the design aspect from SCREEN_WIDTH and SCREEN_HEIGHT, enlarges the size on narrower
 * devices so the design width fits, and passes the results to AliTouch.
 */
using UnityEngine;

public class CameraAwake : MonoBehaviour {
	// MainCamera
	static Camera m_mainCamera = null;

	// â˚ºﬁÿºΩﬁ∏ﬁ
	static float m_deviceSize;
	/// <summary>
	/// These hold the device size at class load until SetScreenSize replaces them.
	/// </summary>
	public static float SCREEN_WIDTH = Screen.width;
	public static float SCREEN_HEIGHT = Screen.height;
	
	// ƒﬁÇ±Ç≈âÊñ ÉTÉCÉYÇãçÇﬂÇÈ
	public static void SetScreenSize(float width, float height) {
		SCREEN_WIDTH = width;
		SCREEN_HEIGHT = height;
		SetMainCamera();
	}
	
	void Awake() {
		Camera camera = GetComponent<Camera>();
		if (m_mainCamera == null) {
			m_mainCamera = camera;
			// ÀÈ›ƒ∏ÿ∞
			m_deviceSize = m_mainCamera.orthographicSize;
			SetMainCamera();
		} else {
			// ΩΩﬁÇ›ƒÇÃ∑Æ›º∏›∞ÕΩƒ‹ﬁØÃﬂÇÃΩΩﬁÇÃﬂ‚»›ü›ºÆÛÇÃΩΩﬁÇ”∞Ωƒ
			// ÅÅÅÅSubÃﬂÇÃ∑Æ›º∏›∞ÕΩƒÇÃ˜¸∏Æ•Œ∞ÇÛÇæÇ¡ÇΩÇ‡ÇÃëSìKâûÅÅÅÅ
			camera.orthographicSize = m_mainCamera.orthographicSize;
		}
	}

	// CameraÇÃÃﬂ◊∏¿ﬁ”∞Ωƒ›∞ÇeÇÃÇ‡ÇÃÇ…çáÇÌÇπÇÈ
	public void SetOrthographicSize() {
		Camera camera = GetComponent<Camera>();
		camera.orthographicSize = m_mainCamera.orthographicSize;
	}

	// ƒâÊñ ÉTÉCÉYÇ©ÇÁÉJÉÅÉâî‰ó¶ä÷åWê›íË
	static void SetMainCamera() {
		if (m_mainCamera == null) {
			return;
		}

		// ê›íË€ƒÕΩƒÆÛç››∏º∏›∞
		float aspect = SCREEN_WIDTH / SCREEN_HEIGHT;
		
		// ›Ñ›Ωƒ⁄Æ›º∏›∞ÄÀÈõÇ©ÇÁÇÃçÇïù
		float deviceAspect = (float)Screen.width / (float)Screen.height;

		// ›Ωƒ≥»◊⁄Æ›º∏›∞
		float deviceScale = deviceAspect / aspect;
		// For a 1920×1080 design on a 4:3 device, deviceScale is 0.75 and the size grows to 1.33
		// times the baseline. Wider devices are clamped to 1 and keep the baseline.
		if (deviceScale >= 1) {
			// º—•€≥»◊‡ﬁÆ›ªÇΩÇ—ÇÒ‡ﬁÆ›ªÇ…ÇÕ
			deviceScale = 1;
		}

		// ⁄Æ›º∏›∞∂›¿›Ø∏À›º˛›ºÆ›º∏›∞
		float cameraAspect = 1.0f / deviceScale;

		// ÀÔ⁄ì¸€ÿ√ﬁ§æ›ΩƒÕΩƒ◊›ºÆÛÇ©ÇÁÇÃÀìâÛ÷¿›Ø∏·™’≥Ø
		m_mainCamera.orthographicSize = m_deviceSize * cameraAspect;

		AliTouch.SetCameraData(m_deviceSize, deviceScale, aspect, SCREEN_WIDTH, SCREEN_HEIGHT);
	}
}
