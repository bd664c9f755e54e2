// Jobs 7 to 9: the game's save and its reload, the memo pad, the menu's settings.
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Escape102Host;
using static GlobalData;

/// <summary>
/// Each test gets a fresh app on its own data folder from GameTest, and the tests drive it through
/// the host's taps and drags and its frame loop.
/// </summary>
public class SaveMemoMenuTests : GameTest
{
	// ----------------------------------------
	// 7. Save and reload

	// Every field differs from a new game's; the version stays at offset 0 with the room after it
	[Fact]
	public void The_game_save_is_read_back_whole_at_the_next_start()
	{
		// Only two flags are set here; the check on FLAG_ID_BG002_ITEM at the end shows the reload
		// does not just turn every flag on.
		GameMainScene g = StartGame(FLAG_ID.FLAG_ID_BG002_CLEAR, FLAG_ID.FLAG_ID_SCRIPT_SP_002);
		g.ChangeBG(37);
		SetBGM(false);
		SetFps(3);
		SetAnswerFlag(1);
		SetMemoSaveFlag();
		// The state's bytes are taken before saving. The written file must match them exactly, and
		// after the restart the loaded state must turn back into the same bytes.
		byte[] expected = GetSaveBin();
		g.StartGameSave();
		// The save writes on its own thread, so frames alone don't finish it. Saved stays null
		// until the whole file, with its version, is there.
		UntilIo(() => Saved() != null, "save.bin");
		byte[] bin = ReadSaved("save.bin");
		Assert.Equal(expected, bin);
		// Offsets are byte offsets: the version int sits at 0 and the room number at 4.
		Assert.Equal(1000, SaveData.SetByteToInt(bin, 0));
		Assert.Equal(37, SaveData.SetByteToInt(bin, 4));

		// A fresh engine keeps the same data folder, so the room reads 1 until the boot has read
		// save.bin.
		Escape102Host.Start();		// the app again, on the same phone
		Assert.Equal(1, GetBgNo());
		BootToTitle();
		Assert.Equal(expected, GetSaveBin());
		Assert.Equal(37, GetBgNo());
		Assert.False(GetBGM());
		Assert.True(GetSE());
		Assert.Equal(3, GetFps());
		// The fps setting of 3 shows up as vSyncCount 4 once the boot applies it.
		Assert.Equal(4, QualitySettings.vSyncCount);
		Assert.False(IsAnswerFlag(0));
		Assert.True(IsAnswerFlag(1));
		Assert.True(IsMemoSaveFlag());
		Assert.True(IsFlag(FLAG_ID.FLAG_ID_BG002_CLEAR) && IsFlag(FLAG_ID.FLAG_ID_SCRIPT_SP_002));
		Assert.False(IsFlag(FLAG_ID.FLAG_ID_BG002_ITEM));
	}

	// ----------------------------------------
	// 8. Memo pad

	static readonly Color White = new Color(1, 1, 1, 1), Red = new Color(1, 0, 0, 1);

	/// <summary>
	/// The pixels come row by row, so At finds (x, y) at x + y * MEMO_SIZE.
	/// </summary>
	static Color[] Pad(GameMainScene g) { return g.m_memo.m_image.sprite.texture.GetPixels(); }
	static Color At(Color[] pad, int x, int y) { return pad[x + y * Scenes.MEMO_SIZE]; }

	// A red stroke of the thick pen from the pad's centre (screen 270,480 = pixel 200,200) 60 pixels right
	static GameMainScene DrawRedLine()
	{
		GameMainScene g = StartGame();
		Tap("GameMainScene", "MemoButtonClick");
		// The index of each button, pen and colour follows the memo's layout; the checks below
		// show that pen 2 is the thick one and colour 1 is red.
		Tap("Memo", "OnButtonPush", 0);
		Tap("Memo", "OnSelectPen", 2);
		Tap("Memo", "OnButtonPush", 1);
		Tap("Memo", "OnSetColor", 1);
		Down("MemoEvent", 270, 480);
		Move(300, 480);
		Move(330, 480);
		Up();
		return g;
	}

	[Fact]
	public void Drawing_paints_the_drag_and_reset_restores_the_pad_on_yes()
	{
		GameMainScene g = DrawRedLine();
		Color[] pad = Pad(g);
		// the thick pen is 16 pixels: x 192..267, y 192..207
		foreach ((int x, int y) in new[] { (192, 192), (200, 200), (230, 207), (267, 200) })
			Assert.Equal(Red, At(pad, x, y));
		// These points lie one pixel past each edge of the stroke, plus one far away, and must
		// stay white.
		foreach ((int x, int y) in new[] { (191, 200), (268, 200), (230, 208), (230, 191), (100, 300) })
			Assert.Equal(White, At(pad, x, y));
		Assert.Equal(Red, g.m_memo.m_colorImage.color);

		// Button 2 resets the pad after asking ST_MENU002: answer 1 keeps the drawing, answer 0
		// turns every pixel white.
		Tap("Memo", "OnButtonPush", 2);
		Assert.Equal(GetStringData("ST_MENU002"), Message());
		Tap("PurposeWindow", "OnButtonClick", 1);
		Assert.Equal(Red, At(Pad(g), 200, 200));
		Tap("Memo", "OnButtonPush", 2);
		Tap("PurposeWindow", "OnButtonClick", 0);
		Assert.All(Pad(g), c => Assert.Equal(White, c));
	}

	// Saving asks to watch an ad first; there is none here, so the game says so and saves nothing
	[Fact]
	public void Saving_the_memo_without_an_ad_saves_nothing()
	{
		DrawRedLine();
		// Button 3 saves the memo. With no ad served, a yes ends in ST_MENU001 and no file is
		// written.
		Tap("Memo", "OnButtonPush", 3);
		Assert.Equal(GetStringData("ST_MENU005"), Message());
		Tap("PurposeWindow", "OnButtonClick", 0);
		UntilIo(() => Message() != null, "message");
		Assert.Equal(GetStringData("ST_MENU001"), Message());
		Assert.False(Get<Memo>("Memo").m_adBg.activeSelf);
		Assert.False(IsMemoSaveFlag());
		Assert.False(File.Exists(SavedFile("memo0.bin")));
		Assert.False(File.Exists(SavedFile("save.bin")));
	}

	// After a rewarded ad the memo and the unlock are saved; later saves ask nothing
	[Fact]
	public void Saving_the_memo_after_a_rewarded_ad_writes_memo0()
	{
		DrawRedLine();
		// This makes the next rewarded ad available, so the save goes through.
		GoogleMobileAds.Api.RewardBasedVideoAd.ServeNextForTest();
		Tap("Memo", "OnButtonPush", 3);
		Tap("PurposeWindow", "OnButtonClick", 0);
		// memo0.bin holds 3 bytes per pixel, RGB. Written needs the last byte to be 255, the white
		// last pixel, not just the full length, before it counts the file as done.
		int size = Scenes.MEMO_SIZE * Scenes.MEMO_SIZE * 3;
		bool Written() { byte[] m = ReadSaved("memo0.bin"); return m != null && m.Length == size && m[size - 1] == 255; }	// all of it
		UntilIo(() => Written() && Saved()?.memoSave == 1, "memo0.bin and save.bin");
		byte[] memo = ReadSaved("memo0.bin");
		// This is the byte offset of pixel (200,200). Its RGB must be 255,0,0 and the first
		// pixel's 255,255,255.
		int centre = (200 + 200 * Scenes.MEMO_SIZE) * 3;
		Assert.Equal(new byte[] { 255, 0, 0, 255, 255, 255 }, memo.Skip(centre).Take(3).Concat(memo.Take(3)).ToArray());
		Assert.True(IsMemoSaveFlag());
		Assert.Null(Message());

		// With the file deleted, a second save must write it again without any message, since the
		// unlock is now set.
		File.Delete(SavedFile("memo0.bin"));
		Tap("Memo", "OnButtonPush", 3);
		Assert.Null(Message());
		UntilIo(Written, "memo0.bin again");
	}

	// ----------------------------------------
	// 9. Menu

	[Fact]
	public void Menu_switches_sound_and_frame_rate_saves_them_and_leads_to_the_title()
	{
		GameMainScene g = StartGame();
		Menu menu = Get<Menu>("Menu");
		MainSceneClass main = Get<MainSceneClass>("MainSceneCamera");
		Text fps = Field<Text>(menu, "m_fpsText");
		Tap("GameMainScene", "MenuButtonClick");
		Assert.True(menu.m_bg.activeSelf);
		Assert.True(menu.m_answerButton.interactable && Field<Button>(menu, "m_titleButton").interactable);
		Assert.True(menu.m_hint.activeSelf);
		Assert.Equal(GetStringData("ST_MENU016"), fps.text);

		// OnClick 5 toggles BGM, muting its source and swapping the volume icons; 6 mutes every SE
		// source.
		Tap("Menu", "OnClick", 5);
		Assert.False(GetBGM());
		Assert.True(menu.m_bgmVolumeNon.activeSelf && !menu.m_bgmVolume.activeSelf);
		Assert.Equal(0f, Field<AudioSource>(main, "m_bgmSource").volume);
		Tap("Menu", "OnClick", 6);
		Assert.False(GetSE());
		Assert.All(Field<AudioSource[]>(main, "m_seSource"), s => Assert.Equal(0f, s.volume));
		// Starting from ST_MENU016, one press gives vSyncCount 3 and ST_MENU017, and two more give
		// 1 and ST_MENU015. The saved fps is then 0.
		Tap("Menu", "OnClick", 9);
		Assert.Equal(3, QualitySettings.vSyncCount);
		Assert.Equal(GetStringData("ST_MENU017"), fps.text);
		Tap("Menu", "OnClick", 9);
		Tap("Menu", "OnClick", 9);
		Assert.Equal(1, QualitySettings.vSyncCount);
		Assert.Equal(GetStringData("ST_MENU015"), fps.text);

		// Closing the menu with 0 writes save.bin.
		Tap("Menu", "OnClick", 0);
		Assert.False(menu.m_bg.activeSelf);
		UntilIo(() => Saved() != null, "save.bin");
		Assert.Equal((false, false, 0), (Saved().bgm, Saved().se, Saved().fps));

		Tap("GameMainScene", "MenuButtonClick");
		Tap("Menu", "OnClick", 4);
		GameObject[] info = Field<GameObject[]>(menu, "m_info");
		Assert.True(info[0].activeSelf);
		// While the info pages show, 7 leaves the scene as it is. info.Length taps of OnInfoClick
		// pass all the pages, and then 7 reaches TitleScene.
		Tap("Menu", "OnClick", 7);			// waits for the info pages
		Assert.Equal("GameMainScene", SceneName);
		for (int i = 0; i < info.Length; i++) Tap("Menu", "OnInfoClick");
		Tap("Menu", "OnClick", 7);
		Until(() => SceneName == "TitleScene", 5f, "title");
	}
}
