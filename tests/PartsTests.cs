// Jobs 16-17: the number images, the touch mapping, the string tables and the small helpers the game rests on.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using NumberAlign = AliNumberImage.AliNumberImageClassDefine;

public class PartsTests : GameTest
{
	// ----------------------------------------
	// 16 AliNumberImage, CameraAwake and AliTouch

	// 105 in four places: 5, 0, 1 shown (the "1" image is narrower), the leading zero hidden; placed by the alignment
	[Theory]
	[InlineData(NumberAlign.ALI_NUMBER_IMAGE_ALIGN_RIGHT, false, new[] { -10f, -32f, -49f })]
	[InlineData(NumberAlign.ALI_NUMBER_IMAGE_ALIGN_LEF, false, new[] { 44f, 22f, 5f })]
	[InlineData(NumberAlign.ALI_NUMBER_IMAGE_ALIGN_CENTER, false, new[] { 17f, -5f, -22f })]
	[InlineData(NumberAlign.ALI_NUMBER_IMAGE_ALIGN_RIGHT, true, new[] { -10f, -32f, -54f })]
	public void NumberImageShowsDigitsPlacedByAlignment(NumberAlign align, bool sameWidth, float[] x)
	{
		Escape102Host.Frame();
		GameObject digits = Placeholders.Make("Digits");
		// Ten digit images named 0 to 9 form the prefab; the 1 is 10 wide and the others 20, and
		// these widths drive the layout.
		for (int i = 0; i < 10; i++)
		{
			Image image = Placeholders.Make<Image>(i.ToString(), digits.transform);
			image.sprite = Sprite.Create(new Texture2D(1, 1, TextureFormat.RGBA32, false), new Rect(0, 0, 1, 1), Vector2.zero);
			((RectTransform)image.transform).sizeDelta = new Vector2(i == 1 ? 10 : 20, 30);
		}
		GameObject go = Placeholders.Make("Number");
		AliNumberImage number = go.AddComponent<AliNumberImage>();
		Placeholders.Set(number, "m_numberPrefab", digits);
		// Four places give four child images, and a space of 2 is left between neighbouring
		// digits.
		Placeholders.Set(number, "m_maxDigits", 4);
		Placeholders.Set(number, "m_alpha", 0.5f);
		Placeholders.Set(number, "m_Align", align);
		Placeholders.Set(number, "m_space", 2);
		Placeholders.Set(number, "m_widthUnify", sameWidth);
		go.SetActive(true);
		Escape102Host.Frame();

		number.SetNumber(105);
		// Child i holds place i, ones first, so child 3 is the thousands place, hidden here as a
		// leading zero.
		Transform[] shown = Enumerable.Range(0, 4).Select(i => go.transform.GetChild(i)).ToArray();
		Assert.Equal(new[] { true, true, true, false }, shown.Select(t => t.gameObject.activeSelf));
		int[] digit = { 5, 0, 1 };
		for (int i = 0; i < 3; i++)
		{
			Image image = shown[i].GetComponent<Image>();
			Assert.Same(digits.transform.GetChild(digit[i]).GetComponent<Image>().sprite, image.sprite);
			// The digit images take m_alpha as their colour's alpha.
			Assert.Equal(0.5f, image.color.a);
			// Right alignment ends the ones digit at 0: the 5 centres at -10, a gap of 2 puts the
			// 0 at -32, and the 10-wide 1 lands at -49, or at -54 when widths are unified to 20;
			// left alignment builds from 0 (1 at 5, 0 at 22, 5 at 44), and centring shifts that by
			// half the 54 total, giving 17, -5 and -22.
			Assert.Equal(x[i], shown[i].localPosition.x);
		}

		// kept within 0..9999; zero shows one "0"
		number.SetNumber(123456);
		// 123456 becomes 9999, so every one of the four places shows the 9 sprite.
		Assert.All(shown, t => Assert.Same(digits.transform.GetChild(9).GetComponent<Image>().sprite, t.GetComponent<Image>().sprite));
		// -3 is raised to 0, which keeps the ones place visible with the 0 sprite.
		number.SetNumber(-3);
		Assert.Equal(new[] { true, false, false, false }, shown.Select(t => t.gameObject.activeSelf));
		Assert.Same(digits.transform.GetChild(0).GetComponent<Image>().sprite, shown[0].GetComponent<Image>().sprite);
	}

	// A touch at the middle of the 540 x 960 screen maps to the middle of the game's design, whichever side of the
	// design the screen is wider on; an object's position maps from the centre to the design's corner
	[Theory]
	[InlineData(540, 960, 480f, 270f, 480f)]
	[InlineData(600, 960, 533.333f, 300f, 480f)]	// design wider than the screen: the camera sees more height
	[InlineData(480, 960, 480f, 240f, 480f)]	// design narrower: the side margins are cut off
	public void TouchMapsIntoGameCoordinates(int width, int height, float cameraSize, float x, float y)
	{
		Escape102Host.Frame();
		// SetScreenSize changes shared camera state, so finally restores the real screen size even
		// when an assertion fails.
		try
		{
			CameraAwake.SetScreenSize(width, height);
			// The expected 533.333 at 600 x 960 equals 480 * 600 / 540; the other sizes keep 480.
			Assert.Equal(cameraSize, Escape102Host.Get<Camera>("MainSceneCamera").orthographicSize, 2);
			Input.SetMouse(new Vector3(270, 480, 0), true);
			// Index -1 reads the mouse set by SetMouse; the expected x is half the screen width
			// (270, 300 or 240) and y is 480.
			Vector2 pos = AliTouch.ChangeScreenPos(AliTouch.GetTouchPos(-1));
			Assert.Equal(x, pos.x, 2);
			Assert.Equal(y, pos.y, 2);
			Assert.True(AliTouch.IsTouch(-1));
			Input.SetMouse(new Vector3(270, 480, 0), false);
			Assert.False(AliTouch.IsTouch(-1));
			GameObject thing = Placeholders.Make("Thing");
			thing.transform.localPosition = new Vector3(10, -20, 0);
			// Half the screen size is added to the local position: (10, -20) at 540 x 960 gives
			// (280, 460).
			Assert.Equal(new Vector2(10 + width / 2f, -20 + height / 2f), AliTouch.ChangeGamePos(thing));
		}
		finally
		{
			CameraAwake.SetScreenSize(Screen.width, Screen.height);
		}
	}

	// ----------------------------------------
	// 17 String tables and helpers

	[Fact]
	public void StringTablesLookUpByIdInTheLanguageColumn()
	{
		BootToTitle();
		string lang = AliLanguage.GetLanguageName();
		// The lookup follows the language the host runs in, so either answer is accepted.
		Assert.Equal(lang == "JA" ? "はい" : "Yes", GlobalData.GetStringData("ST_YES"));
		Assert.Equal("", GlobalData.GetStringData("ST_NONE"));

		// The table is read in the background, and IsReadEnd must turn true before any lookup.
		AliJsonFile table = new AliJsonFile("string");
		Until(table.IsReadEnd, 1f, "string table");
		Assert.Equal(new[] { "JA", "EN" }, table.GetKeyArray());
		Assert.Equal("ST_YES", table.GetIdArray()[0]);
		Assert.Equal("いいえ", table.GetDataOne("JA", "ST_NO"));
		// An unknown column gives an empty string from GetDataOne but null from GetDataArray.
		Assert.Equal("", table.GetDataOne("FR", "ST_NO"));
		Assert.Equal("", table.GetDataOne("EN", "ST_NONE"));
		Assert.Null(table.GetDataArray("FR"));
		// A table that cannot be found still finishes reading; it has no ids and its lookups give
		// empty strings.
		AliJsonFile missing = new AliJsonFile("nothing");
		Until(missing.IsReadEnd, 1f, "missing table");
		Assert.Null(missing.GetIdArray());
		Assert.Equal("", missing.GetDataOne("EN", "ST_YES"));

		// g_lang is static and shared with the rest of the game, so finally puts it back even if
		// an assertion fails.
		AliLanguage.ALI_LANGUAGE saved = AliLanguage.g_lang;
		try
		{
			AliLanguage.g_lang = AliLanguage.ALI_LANGUAGE.ALI_LANGUAGE_JA;
			AliJsonString ja = new AliJsonString("text1");
			Until(ja.IsInit, 1f, "Japanese");
			Assert.Equal("わたし", ja.GetStringData("ST_NAME0001"));
			Assert.Equal("", ja.GetStringData("ST_NAME0003"));
			AliLanguage.g_lang = (AliLanguage.ALI_LANGUAGE)99;	// out of range: English
			Assert.Equal("EN", AliLanguage.GetLanguageName());
			// The callback gets the id array, the data and an index, and returning true drops that
			// row: ST_TEXT rows are skipped while ST_NAME rows load.
			AliJsonString en = new AliJsonString("text1", (ids, data, i) => ids[i].StartsWith("ST_TEXT"));
			Until(en.IsInit, 1f, "English");
			Assert.Equal("Me", en.GetStringData("ST_NAME0001"));
			Assert.Equal("", en.GetStringData("ST_TEXT0001"));	// left out by the index check
			AliLanguage.g_lang = AliLanguage.ALI_LANGUAGE.ALI_LANGUAGE_NL;
			Assert.Equal("NL", AliLanguage.GetLanguageName());
			AliJsonString nl = new AliJsonString("text1");	// no Dutch column: English
			Until(nl.IsInit, 1f, "no column");
			Assert.Equal("Me", nl.GetStringData("ST_NAME0001"));
			AliJsonString none = new AliJsonString("nothing");
			Until(none.IsInit, 1f, "no table");
			Assert.Equal("", none.GetStringData("ST_NAME0001"));
		}
		finally
		{
			AliLanguage.g_lang = saved;
		}
	}

	[Fact]
	public void BitArraysByteIntsAndNumberStrings()
	{
		int[] words = new int[2];
		// Bits count up from the lowest bit of element 0: bit 31 is the sign bit of words[0],
		// giving int.MinValue, and bit 33 is bit 1 of words[1], giving 2.
		AliMain.SetBitArray(words, 31);
		AliMain.SetBitArray(words, 33);
		Assert.Equal(new[] { int.MinValue, 2 }, words);
		Assert.True(AliMain.GetBitArray(words, 31) && AliMain.GetBitArray(words, 33) && !AliMain.GetBitArray(words, 32));
		AliMain.UnsetBitArray(words, 31);
		Assert.Equal(new[] { 0, 2 }, words);

		byte[] bytes = new byte[2];
		// Byte arrays use the same numbering with eight bits to an element: bit 7 gives 0x80 in
		// bytes[0] and bit 8 gives 0x01 in bytes[1].
		AliMain.SetBitArray(bytes, 7);
		AliMain.SetBitArray(bytes, 8);
		Assert.Equal(new byte[] { 0x80, 0x01 }, bytes);
		Assert.True(AliMain.GetBitArray(bytes, 7) && !AliMain.GetBitArray(bytes, 9));
		AliMain.UnsetBitArray(bytes, 7);
		Assert.Equal(new byte[] { 0, 1 }, bytes);

		byte[] bin = new byte[6];
		// The int is written lowest byte first from offset 1, and the narrower readers take the
		// lowest three or two bytes from that same offset.
		AliMain.SetByteFromInt(bin, 0x12345678, 1);
		Assert.Equal(new byte[] { 0, 0x78, 0x56, 0x34, 0x12, 0 }, bin);
		Assert.Equal(0x12345678, AliMain.GetByteToInt(bin, 1));
		Assert.Equal(0x345678, AliMain.GetByteTo3Byte(bin, 1));
		Assert.Equal(0x5678, AliMain.GetByteToShort(bin, 1));
		// Without an offset the value goes to offset 0, and -2 reads back unchanged from its
		// two's-complement bytes.
		AliMain.SetByteFromInt(bin, -2);
		Assert.Equal(-2, AliMain.GetByteToInt(bin));

		// Numbers are zero-padded to the width, a value too large for it becomes all nines (1234
		// in 3 places gives 999), and an optional radix is taken: 255 in base 16 is 0ff.
		Assert.Equal("007", AliMain.AliNumberString(7, 3));
		Assert.Equal("999", AliMain.AliNumberString(1234, 3));
		Assert.Equal("0ff", AliMain.AliNumberString(255, 3, 16));
	}

	[Fact]
	public void FilesSaveAndLoadBackOnThreads()
	{
		byte[] data = { 1, 2, 3, 250 };
		AliFile save = new AliFile();
		// Each AliFile works on its own thread and IsEnd reports when it is done, so all three
		// saves are waited on together.
		save.SaveFileData("e2.bin", data);
		AliFile cache = new AliFile();
		cache.SaveAssetsFileData("e2.bin", new byte[] { 9 });
		AliFile failed = new AliFile();
		failed.SaveFileData("none/e2.bin", data);	// no such folder
		UntilIo(() => save.IsEnd() && cache.IsEnd() && failed.IsEnd(), "saved");
		Assert.Equal(data, File.ReadAllBytes(SavedFile("e2.bin")));
		// A save that fails leaves GetData null.
		Assert.Null(failed.GetData());

		AliFile load = new AliFile(), loadCache = new AliFile(), missing = new AliFile();
		load.LoadFileData("e2.bin");
		// The assets store is separate from the save store: the same name e2.bin reads back 9
		// there and the four bytes here.
		loadCache.LoadAssetsFileData("e2.bin");
		// Loading a file that does not exist still ends, with null data.
		missing.LoadFileData("none.bin");
		UntilIo(() => load.IsEnd() && loadCache.IsEnd() && missing.IsEnd(), "loaded");
		Assert.Equal(data, load.GetData());
		Assert.Equal(new byte[] { 9 }, loadCache.GetData());
		Assert.Null(missing.GetData());
	}
}
