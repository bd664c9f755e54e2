// The scenes' objects, built when SceneManager loads each scene: only what the game's scripts find by name or hold in
// serialized fields, as blank placeholders (see Placeholders), plus the structure the scripts read (child names ending
// in item ids, array lengths and choices enough to solve each puzzle, a white memo pad, an Animator on each room).
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.UI;
using static Placeholders;
using ITEM_ID = GameMainScene.ITEM_ID;

public static class Scenes
{
	public const int ROOM_COUNT = 86;
	public const int MEMO_SIZE = 400;		// the memo pad's texture, square, centred on the screen

	// Arrays the rooms' scripts read, sized for their puzzles: (field, length, children of each element).
	// Children are the choices of a QuizSelectData image switch (its answers need them); texts and images have none.
	static readonly (int room, string field, int length, int children)[] RoomArrays =
	{
		(20, "m_text", 2, 0), (20, "m_title", 2, 0),
		(28, "m_img", 4, 4),
		(31, "m_yogore", 2, 0), (32, "m_yogore", 2, 0), (36, "m_cookie", 2, 0),
		(35, "m_img", 12, 2),
		(41, "m_img", 4, 4), (41, "m_text", 4, 0),
		(44, "m_img", 4, 5),
		(49, "m_img", 6, 4), (50, "m_img", 4, 4), (51, "m_img", 6, 4),
		(69, "m_bin", 4, 0),
		(71, "m_img", 6, 4),
		(79, "m_text", 2, 0), (85, "m_text", 2, 0),
		(84, "m_img", 4, 3),
	};

	public static void Build(string scene)
	{
		ClearKnown();
		switch (scene)
		{
		case "BootScene": BuildBoot(); break;
		case "TitleScene": BuildTitle(); break;
		case "CreditScene": BuildCredit(); break;
		case "GameMainScene": BuildGameMain(); break;
		default: Host.Print("log no scene " + scene + " here"); break;
		}
	}

	// ----------------------------------------

	static void BuildBoot()
	{
		GameObject root = Make("BootScene");
		Make("InitText", root.transform, typeof(Text));
		root.AddComponent<BootScene>();
		root.SetActive(true);
	}

	static void BuildTitle()
	{
		GameObject root = Make("TitleScene");
		Known(BuildMenu(root.transform));
		Fill(root.AddComponent<TitleScene>());
		root.SetActive(true);
	}

	static void BuildCredit()
	{
		GameObject root = Make("CreditScene");
		foreach (string name in new[] { "PresentedText", "ImageText", "SoundText" })
			Make(name, root.transform, typeof(Text));
		root.AddComponent<CreditScene>();
		root.SetActive(true);
	}

	// ----------------------------------------

	static void BuildGameMain()
	{
		GameObject root = Make("GameMainScene");
		GameMainScene scene = Known(root.AddComponent<GameMainScene>());
		Transform parent = root.transform;

		// Rooms: BG001..BG086 under QuizData, the game's BGnnn script where it has one
		QuizData quiz = Known(Make<QuizData>("QuizData", parent));
		QuizBG[] rooms = new QuizBG[ROOM_COUNT + 1];
		for (int no = 1; no <= ROOM_COUNT; no++)
		{
			string name = "BG" + no.ToString("000");
			Type type = typeof(QuizBG).Assembly.GetType(name) ?? typeof(QuizBG);
			GameObject go = Make(name, quiz.transform, typeof(Animator));
			go.SetActive(false);
			rooms[no] = (QuizBG)go.AddComponent(type);
			if (type != typeof(QuizBG)) Known(rooms[no]);
		}
		for (int no = 1; no <= ROOM_COUNT; no++)
			Fill(rooms[no], RoomArrays.Where(a => a.room == no).Select(a => (a.field, a.length, a.children)).ToArray());
		Fill(quiz);

		Known(BuildDetailWindow(parent));
		Known(BuildItemList(parent));
		Menu menu = Known(BuildMenu(parent));
		Known(BuildMemo(parent));
		Known(BuildScript(parent));

		// Script characters and backgrounds (the script engine takes them over), the answer list inside the menu
		scene.m_chara = new[] { MakeChara("Chara1", parent), MakeChara("Chara2", parent) };
		scene.m_scriptBg = new[] { Make("ScriptBg100", parent), Make("ScriptBg101", parent) };
		scene.m_bg101Anim = scene.m_scriptBg[1].AddComponent<Animator>();
		scene.m_scrollRect = (ScrollRect)Get(menu, "m_scrollRect");
		scene.m_scrollContent = menu.m_answerContent.transform;
		Fill(scene, ("m_changeText", 3, 0));
		scene.m_scriptClearBg.SetActive(false);
		root.SetActive(true);
	}

	static DetailWindow BuildDetailWindow(Transform parent)
	{
		DetailWindow window = Fill(Make<DetailWindow>("DetailWindow", parent, typeof(Animator)));
		foreach (ITEM_ID id in Enum.GetValues(typeof(ITEM_ID)))
		{
			string name = "Detail" + ((int)id).ToString("000");
			switch (id)
			{
			case ITEM_ID.ITEM_ID_BOOKA:
			case ITEM_ID.ITEM_ID_BOOKB:
				BookA book = Make<BookA>(name, window.m_itemParent.transform);
				book.m_textName = "ST_INFO_" + ((int)id).ToString("000");	// the book's title
				Fill(book);
				break;
			case ITEM_ID.ITEM_ID_BOOKC:
				// the title (ST_INFO_030) and a text on each of its pages (ST_INFO_100..102)
				BookC picture = Fill(Make<BookC>(name, window.m_itemParent.transform), ("m_page", 3, 0), ("m_text", 4, 0));
				for (int i = 0; i < picture.m_page.Length; i++) Under(picture.m_text[i + 1], picture.m_page[i]);
				break;
			case ITEM_ID.ITEM_ID_PATO:
				Fill(Make<Pato>(name, window.m_itemParent.transform), ("m_img", 4, 0));
				break;
			case ITEM_ID.ITEM_ID_ITA:
			case ITEM_ID.ITEM_ID_PENCHI:
				// the board takes the pliers, the pliers take the board
				Make<Kanagata>(name, window.m_itemParent.transform).no = id == ITEM_ID.ITEM_ID_ITA ? 0 : 1;
				break;
			default:
				Make<ItemDetailObject>(name, window.m_itemParent.transform);
				break;
			}
		}
		return window;
	}

	static ItemList BuildItemList(Transform parent)
	{
		ItemList list = Make<ItemList>("ItemList", parent);
		list.m_leftButton = Make("m_leftButton", list.transform, typeof(Button));
		list.m_rightButton = Make("m_rightButton", list.transform, typeof(Button));
		Fill(list);
		for (int i = 0; i < 4; i++)
			Make("Slot" + i, list.m_listImage.transform);
		Transform items = Make("Item", list.transform).transform;
		foreach (ITEM_ID id in Enum.GetValues(typeof(ITEM_ID)))
			Make<ItemListObject>("Item" + ((int)id).ToString("000"), items);
		return list;
	}

	// The menu window (its labels found by name), info pages, answer list, hint and ad panels
	static Menu BuildMenu(Transform parent)
	{
		Menu menu = Make<Menu>("Menu", parent);
		menu.m_bg = Make("m_bg", menu.transform);
		foreach (string label in new[] { "InfoText", "BGMText", "SEText", "TitleText", "FpsText", "AnswerText", "AnswerText2", "MenuHintText" })
			Make(label, menu.m_bg.transform, typeof(Text));
		menu.m_answerBG = Make("m_answerBG", menu.transform);
		ScrollRect scroll = Make<ScrollRect>("AnswerScroll", menu.m_answerBG.transform);
		menu.m_answerContent = Make("Content", scroll.transform);
		Set(menu, "m_scrollRect", scroll);
		Fill(menu, ("m_info", 4, 0), ("m_infoText", 4, 0));	// ST_MENU011..013 and 019
		// what shows only with its window
		foreach (string field in new[] { "m_bgmVolume", "m_seVolume", "m_bgmVolumeNon", "m_seVolumeNon", "m_answerButton",
			"m_answerButton2", "m_titleButton", "m_fpsText", "m_hint" })
			Under(Get(menu, field), menu.m_bg);
		foreach (string field in new[] { "m_hintImg1", "m_hintImg2", "m_hintInfo", "m_hintTitle", "m_hintText" })
			Under(Get(menu, field), menu.m_hintBG);
		Under(Get(menu, "m_adNum"), menu.m_adBg);
		menu.m_answerBG.SetActive(false);
		menu.m_hintBG.SetActive(false);
		GameObject[] info = (GameObject[])Get(menu, "m_info");
		Text[] infoText = (Text[])Get(menu, "m_infoText");
		for (int i = 0; i < info.Length; i++) Under(infoText[i], info[i]);
		return menu;
	}

	// The memo pad: a white texture to draw on, its pointer events, pen and colour choices
	static Memo BuildMemo(Transform parent)
	{
		Memo memo = Make<Memo>("Memo", parent, typeof(Animator));
		Texture2D white = new Texture2D(MEMO_SIZE, MEMO_SIZE, TextureFormat.RGBA32, false);
		Color[] pixels = new Color[MEMO_SIZE * MEMO_SIZE];
		for (int i = 0; i < pixels.Length; i++) pixels[i] = new Color(1, 1, 1, 1);
		white.SetPixels(pixels);
		white.Apply();
		memo.m_image = Make<Image>("m_image", memo.transform);
		memo.m_image.sprite = Sprite.Create(white, new Rect(0, 0, MEMO_SIZE, MEMO_SIZE), new Vector2(0.5f, 0.5f));
		memo.m_event = Make<MemoEvent>("MemoEvent", memo.m_image.transform);
		Color[] colors = { new Color(0, 0, 0), new Color(1, 0, 0), new Color(0, 0, 1), new Color(0, 0.6f, 0), new Color(1, 1, 1) };
		Fill(memo, ("m_colorSelectImage", colors.Length, 0));
		for (int i = 0; i < colors.Length; i++)
		{
			memo.m_colorSelectImage[i].color = colors[i];
			Under(memo.m_colorSelectImage[i], memo.m_colorSelect);
		}
		Under(memo.m_adNum, memo.m_adBg);
		memo.m_adBg.SetActive(false);
		return memo;
	}

	// The script engine: text window (three lines with ruby), name, choice buttons, character and background nodes
	static AliScript BuildScript(Transform parent)
	{
		AliScript script = Make<AliScript>("AliScript", parent, typeof(Animator));
		script.m_windowText = Fill(Make<AliText>("AliText", script.transform), ("m_mainText", 3, 0), ("m_rubyText", 3, 0));
		foreach (Text t in script.m_windowText.m_mainText) Size(t, 24, 480, 32);
		foreach (Text t in script.m_windowText.m_rubyText) Size(t, 12, 480, 14);
		script.m_selectButton = Fill(Make<AliScriptSelectButton>("SelectButton", script.transform, typeof(Animator)), ("m_buttonText", 3, 0));
		return Fill(script);
	}

	// A script character: its first child shows it; "face" holds face1..face7
	static CeapChara MakeChara(string name, Transform parent)
	{
		CeapChara chara = Make<CeapChara>(name, parent, typeof(Animator));
		GameObject body = Make("Body", chara.transform, typeof(Image));
		Transform face = Make("face", body.transform).transform;
		for (int i = 1; i < (int)AliScriptChara.CHARA_FACE.CHARA_FACE_MAX; i++)
			Make("face" + i, face, typeof(Image));
		chara.m_image = new[] { body.GetComponent<Image>() };
		return chara;
	}

	// ----------------------------------------

	// Answer1 (the walkthrough, 17 entries) and Answer2 (after the clear), copied into the menu's answer list
	public static void RegisterPrefabs()
	{
		GameObject answer1 = Make("Answer1");
		for (int i = 1; i <= 17; i++)
			Make("Answer" + i.ToString("00"), answer1.transform, typeof(Text));
		Fill(answer1.AddComponent<Answer1>());
		Addressables.RegisterPrefab("Answer1", answer1);
		answer1.SetActive(true);
		GameObject answer2 = Make("Answer2");
		Addressables.RegisterPrefab("Answer2", answer2);
		answer2.SetActive(true);
	}

	static void Under(object part, GameObject parent)
	{
		Transform t = (part as GameObject)?.transform ?? ((Component)part).transform;
		t.SetParent(parent.transform, false);
	}

	static void Size(Text text, int fontSize, float width, float height)
	{
		text.fontSize = fontSize;
		((RectTransform)text.transform).sizeDelta = new Vector2(width, height);
	}
}
