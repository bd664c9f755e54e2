// The objects of Unity's persistent main scene, kept across scene loads (DontDestroyOnLoad):
// camera and sound (MainSceneClass), the fade mat (BOMat), the message window, the own-ad banner and the ad canvases.
using System;
using UnityEngine;
using UnityEngine.UI;
using static Placeholders;

public static class MainObjects
{
	public const int SAMPLE_RATE = 44100;
	public const int SE_CHANNELS = 4;

	public static void Build()
	{
		// MainSceneCamera: a camera of 960 / 2 units (one unit a pixel), the sound sources and clips, the loading sign
		GameObject camera = Make("MainSceneCamera", null, typeof(Camera));
		camera.GetComponent<Camera>().orthographicSize = Screen.height / 2f;
		camera.AddComponent<CameraAwake>();
		MainSceneClass main = camera.AddComponent<MainSceneClass>();
		AudioClip[] bgm = new AudioClip[Enum.GetValues(typeof(ParentScene.BGM_NO)).Length];
		foreach (ParentScene.BGM_NO no in Enum.GetValues(typeof(ParentScene.BGM_NO)))
			bgm[(int)no] = AudioClip.Create(no.ToString(), SAMPLE_RATE * 120, 2, SAMPLE_RATE, false);
		AudioClip[] se = new AudioClip[0];
		foreach (GLOBAL_SE_DEFINE no in Enum.GetValues(typeof(GLOBAL_SE_DEFINE)))
		{
			if (no < 0) continue;
			if ((int)no >= se.Length) Array.Resize(ref se, (int)no + 1);
			se[(int)no] = AudioClip.Create(no.ToString(), SAMPLE_RATE, 2, SAMPLE_RATE, false);
		}
		Set(main, "m_bgmClip", bgm);
		Set(main, "m_seClip", se);
		Fill(main, ("m_seSource", SE_CHANNELS, 0));
		Keep(camera);

		// BOMat: the black / white mat over everything, black at first
		GameObject mat = Make("BOMat", null, typeof(Image));
		mat.GetComponent<Image>().color = new Color(0, 0, 0, 1);
		mat.AddComponent<BOMatScript>();
		Keep(mat);

		// PurposeWindow: the message window with up to two buttons
		PurposeWindow window = Make<PurposeWindow>("PurposeWindow");
		Fill(window, ("m_button", 2, 0), ("m_buttonText", 2, 0));
		GameObject frame = (GameObject)Get(window, "m_window");
		((Text)Get(window, "m_text")).transform.SetParent(frame.transform, false);
		GameObject[] buttons = (GameObject[])Get(window, "m_button");
		Text[] labels = (Text[])Get(window, "m_buttonText");
		for (int i = 0; i < buttons.Length; i++)
		{
			buttons[i].transform.SetParent(frame.transform, false);
			labels[i].transform.SetParent(buttons[i].transform, false);
		}
		frame.SetActive(false);
		Keep(window.gameObject);

		// MyBannerCanvas: the own-ad banner, fetched through AliHttp
		GameObject bannerCanvas = Make("MyBannerCanvas");
		AliHttp http = bannerCanvas.AddComponent<AliHttp>();
		MyBanner banner = bannerCanvas.AddComponent<MyBanner>();
		Set(banner, "m_http", http);
		Fill(banner);
		((GameObject)Get(banner, "m_banner")).SetActive(false);
		Keep(bannerCanvas);

		// AdCanvas with its end button; the Nend banner object
		GameObject adCanvas = Make("AdCanvas");
		Make("AdEndButton", adCanvas.transform, typeof(Button));
		Keep(adCanvas);
		GameObject nend = Make("NendBannerObject", null, typeof(NendUnityPlugin.AD.NendAdBanner));
		Keep(nend);
	}

	static void Keep(GameObject go)
	{
		UnityEngine.Object.DontDestroyOnLoad(go);
		go.SetActive(true);
	}
}
