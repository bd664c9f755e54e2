// Jobs 1 and 2: the boot (strings, save.bin read, settings applied) and the title's three buttons.
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Escape102Host;
using static GlobalData;

public class BootTitleTests : GameTest
{
	/// <summary>
	/// Reads the private source the boot sets, so the check sees the applied volume rather than the
	/// saved switch.
	/// </summary>
	static float BgmVolume() { return Field<AudioSource>(Get<MainSceneClass>("MainSceneCamera"), "m_bgmSource").volume; }
	static float SeVolume() { return Field<AudioSource[]>(Get<MainSceneClass>("MainSceneCamera"), "m_seSource")[0].volume; }

	// No save: fresh data and the default settings. A valid save: its flags, settings and room, applied.
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void Boot_reads_the_save_applies_its_settings_and_ends_in_the_title(bool saved)
	{
		if (saved)
		{
			// bgm and se off must come out as volume 0; fps 2 must come out as vSyncCount 3, where
			// fresh data gives 2.
			SaveData data = new SaveData { bgNo = 37, bgm = false, se = false, fps = 2 };
			AliMain.SetBitArray(data.flag, (int)FLAG_ID.FLAG_ID_BG044_CLEAR);
			WriteSave(data);
		}
		BootToTitle();

		Assert.Equal(saved ? 37 : 1, GetBgNo());
		Assert.Equal(saved, IsFlag(FLAG_ID.FLAG_ID_BG044_CLEAR));
		Assert.Equal(saved ? 0f : 1f, BgmVolume());
		Assert.Equal(saved ? 0f : 1f, SeVolume());
		Assert.Equal(saved ? 3 : 2, QualitySettings.vSyncCount);
		Assert.Contains("audio play BGM_TITLE", Output.ToString());
		Assert.Equal(saved, File.Exists(SavedFile("save.bin")));	// a missing save is not written at boot
	}

	// A save.bin cut short asks ST_BOOT001; "yes" writes fresh data over it, then the title comes
	[Fact]
	public void A_broken_save_asks_and_yes_rewrites_it()
	{
		byte[] broken = new byte[10];
		// Only ten bytes, far short of a whole save, so the read cannot succeed however the head
		// is filled.
		SaveData.SetByteFromInt(broken, 1000);
		File.WriteAllBytes(SavedFile("save.bin"), broken);

		UntilIo(() => Message() != null, "question");
		Assert.NotEmpty(GetStringData("ST_BOOT001"));
		Assert.Equal(GetStringData("ST_BOOT001"), Message());
		// A second with the question up must leave the boot scene where it is: nothing moves on
		// until it is answered.
		Run(1f);
		Assert.Equal("BootScene", SceneName);

		Tap("PurposeWindow", "OnButtonClick", 0);
		UntilIo(() => Saved() != null, "rewritten save");
		// Byte for byte the same as a fresh SaveData, so none of the broken file survives.
		Assert.Equal(SaveData.SaveDataToByte(new SaveData()), ReadSaved("save.bin"));
		BootToTitle();
	}

	// Start and credit black out, then load their scene; a tap while the title still fades in does nothing
	[Theory]
	[InlineData("OnStartClick", "GameMainScene")]
	[InlineData("OnCreditClick", "CreditScene")]
	public void Title_buttons_lead_to_their_scene(string button, string scene)
	{
		UntilIo(() => SceneName == "TitleScene", "title");
		// This tap lands while the title fades in; still being in the title a second later shows
		// it was dropped.
		Tap("TitleScene", button);
		Run(1f);
		Assert.Equal("TitleScene", SceneName);

		Until(FadedIn, 5f, "title faded in");
		Frame();
		Tap("TitleScene", button);
		Assert.Contains("audio play GLOBAL_SE_OK_NO", Output.ToString());
		Until(() => SceneName == scene, 5f, scene);
	}

	// The title's menu: settings only (no answers, no way to the title, no hint)
	[Fact]
	public void Title_menu_opens_without_the_game_buttons()
	{
		BootToTitle();
		Menu menu = Get<Menu>("Menu");
		Assert.False(menu.m_bg.activeSelf);

		Tap("TitleScene", "OnMenuClick");
		Assert.True(menu.m_bg.activeSelf);
		Assert.Equal(GetStringData("ST_MENU008"), Get<Text>("BGMText").text);
		Assert.False(menu.m_answerButton.interactable);
		Assert.False(menu.m_answerButton2.interactable);
		// m_titleButton is private, hence read through Field.
		Assert.False(Field<Button>(menu, "m_titleButton").interactable);
		Assert.False(menu.m_hint.activeSelf);
		Assert.True(menu.m_bgmVolume.activeSelf);
	}
}
