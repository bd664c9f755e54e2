// Jobs 3 to 6: the game's start, the rooms, the puzzles' rules and the item bag with its detail views.
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Escape102Host;
using static GlobalData;
using ITEM_ID = GameMainScene.ITEM_ID;

public class GameTests : GameTest
{
	/// <summary>
	/// Rooms are children of QuizData named BG plus three digits: room 45 is BG045.
	/// </summary>
	static Transform Rooms() { return Find("QuizData").transform; }
	static QuizBG Room(int no) { return Rooms().Find("BG" + no.ToString("000")).GetComponent<QuizBG>(); }
	static string[] Shown(Transform parent)
	{
		// Names of active children only, in sibling order.
		return Enumerable.Range(0, parent.childCount).Select(parent.GetChild).Where(t => t.gameObject.activeSelf).Select(t => t.name).ToArray();
	}

	// The item ids shown in the bag's four slots, in slot order
	static int[] Bag()
	{
		Transform slots = Get<ItemList>("ItemList").m_listImage.transform;
		// A slot shows a child named Item plus the id, so Item12 gives 12; an empty slot adds
		// nothing and shortens the array.
		return Enumerable.Range(0, slots.childCount).SelectMany(i => Shown(slots.GetChild(i)))
			.Where(n => n.StartsWith("Item")).Select(n => int.Parse(n.Substring(4))).ToArray();
	}

	static void OpenDetail(GameMainScene g, ITEM_ID id)
	{
		// After the window reports open, one more frame passes before its content is checked.
		Assert.True(g.StartDetailWindow(id));
		Until(g.IsDetailWindow, 3f, "detail window");
		Frame();
	}

	// ----------------------------------------
	// 3. Game start

	[Fact]
	public void A_saved_game_rebuilds_its_items_cards_room_and_memo()
	{
		SaveData data = new SaveData { bgNo = 45 };
		foreach (FLAG_ID f in new[] { FLAG_ID.FLAG_ID_BG007_RIGHT_ITEM, FLAG_ID.FLAG_ID_BG048_ITEM,	// board, pliers
			FLAG_ID.FLAG_ID_BG070_ITEM, FLAG_ID.FLAG_ID_PATO_CLEAR,		// the battery, already used
			FLAG_ID.FLAG_ID_BG005_ITEM, FLAG_ID.FLAG_ID_BG026_ITEM })	// two cards
			AliMain.SetBitArray(data.flag, (int)f);
		WriteSave(data);
		// MEMO_SIZE squared pixels of three bytes each; every first byte 255 and the rest 0, so
		// every pixel is red.
		byte[] memo = new byte[Scenes.MEMO_SIZE * Scenes.MEMO_SIZE * 3];
		for (int i = 0; i < memo.Length; i += 3) memo[i] = 255;
		File.WriteAllBytes(SavedFile("memo0.bin"), memo);

		GameMainScene g = StartGame();
		// Only the board and the pliers: the used battery and the cards take no bag slot.
		Assert.Equal(new[] { (int)ITEM_ID.ITEM_ID_ITA, (int)ITEM_ID.ITEM_ID_PENCHI }, Bag());
		// Two card flags give a count of 2.
		Assert.Equal("2", g.m_cardNumText.text);
		Assert.False(g.m_card.activeSelf);
		Assert.Equal(new[] { "BG045" }, Shown(Rooms()));
		Color[] px = g.m_memo.m_image.sprite.texture.GetPixels();
		// First, middle and last pixel stand for the whole memo.
		Assert.All(new[] { 0, px.Length / 2, px.Length - 1 }, i => Assert.Equal(new Color(1, 0, 0, 1), px[i]));
	}

	// A new game plays the opening script (skippable), marks it seen and saves, then shows the four info pages
	[Fact]
	public void A_new_game_plays_the_opening_then_the_info_pages()
	{
		BootToTitle();
		Tap("TitleScene", "OnStartClick");
		Until(() => SceneName == "GameMainScene", 5f, "game");
		GameMainScene g = Get<GameMainScene>("GameMainScene");
		Text line = g.m_script.m_windowText.m_mainText[0];
		// Waits for the first line of text, not just the scene, before checking that the script
		// started.
		UntilIo(() => !string.IsNullOrEmpty(line.text), "opening text");
		Assert.True(g.m_script.GetComponent<Animator>().GetBool("Start"));
		// The seen flag is set only once the script has ended.
		Assert.False(IsFlag(FLAG_ID.FLAG_ID_SCRIPT_001));

		// skip, taking the first answer of each choice
		Tap("GameMainScene", "OnScriptSkip");
		Menu menu = Get<Menu>("Menu");
		GameObject[] info = Field<GameObject[]>(menu, "m_info");
		Animator choice = g.m_script.m_selectButton.GetComponent<Animator>();
		// At most ten passes; each waits for either the first info page or a choice whose buttons
		// are up, and takes the choice's first answer.
		for (int i = 0; i < 10 && !info[0].activeSelf; i++)
		{
			Until(() => info[0].activeSelf || choice.GetInteger("Button") > 0, 60f, "first info page");
			if (!info[0].activeSelf) Tap("SelectButton", "OnClick", 0);
		}
		Assert.True(IsFlag(FLAG_ID.FLAG_ID_SCRIPT_001));
		// The flag in memory can be ahead of the file, so wait for the write.
		UntilIo(() => SavedFlag(FLAG_ID.FLAG_ID_SCRIPT_001), "saved");
		Assert.Equal(GetStringData("ST_MENU011"), Field<Text[]>(menu, "m_infoText")[0].text);
		// Each tap moves one page on: with four pages, taps 1 to 3 show m_info1 to m_info3 and the
		// fourth leaves none open.
		for (int page = 1; page <= info.Length; page++)
		{
			Tap("Menu", "OnInfoClick");
			Assert.Equal(page < info.Length ? new[] { "m_info" + page } : new string[0], info.Where(o => o.activeSelf).Select(o => o.name).ToArray());
		}
	}

	// ----------------------------------------
	// 4. Rooms

	[Fact]
	public void Rooms_show_one_at_a_time_with_their_own_buttons_and_draw_late()
	{
		GameMainScene g = StartGame(FLAG_ID.FLAG_ID_BG045_CLEAR, FLAG_ID.FLAG_ID_CLEAR, FLAG_ID.FLAG_ID_SCRIPT_SP_001);
		Assert.Equal(new[] { "BG001" }, Shown(Rooms()));
		// the numbers the rooms' scene gives them
		Placeholders.Set(Room(44), "m_leftBg", 45);
		Placeholders.Set(Room(44), "m_backBg", 43);
		Placeholders.Set(Room(45), "m_rightBg", 44);
		GameObject left = Field<GameObject>(g, "m_leftButton"), right = Field<GameObject>(g, "m_rightButton"), back = Field<GameObject>(g, "m_backButton");

		// the cleared pot starts its loop the frame after its room is drawn
		Animator pot = Room(45).GetComponent<Animator>();
		g.ChangeBG(45);
		Assert.Equal(new[] { "BG045" }, Shown(Rooms()));
		Assert.Equal(45, GetBgNo());
		Assert.Equal(new[] { false, true, false }, new[] { left.activeSelf, right.activeSelf, back.activeSelf });
		Assert.False(pot.GetBool("LoopStart"));
		Frame();
		Assert.True(pot.GetBool("LoopStart"));

		// false goes right (45 to 44); true goes left (44 to 45).
		Tap("GameMainScene", "OnLRButtonClick", false);
		Assert.Equal(new[] { "BG044" }, Shown(Rooms()));
		Assert.Equal(new[] { true, false, true }, new[] { left.activeSelf, right.activeSelf, back.activeSelf });
		Tap("GameMainScene", "OnLRButtonClick", true);
		Assert.Equal(45, GetBgNo());
		Tap("GameMainScene", "OnLRButtonClick", false);
		Tap("GameMainScene", "OnBackButtonClick");
		Assert.Equal(43, GetBgNo());
		g.ChangeBG(0);						// no such room: stays
		Assert.Equal(new[] { "BG043" }, Shown(Rooms()));

		// a room left within the same frame does not start; shown a frame, it does
		Animator clock = Room(65).GetComponent<Animator>();
		g.ChangeBG(65);
		g.ChangeBG(44);
		Frame();
		Assert.False(clock.GetBool("Start"));
		g.ChangeBG(65);
		Frame();
		Assert.True(clock.GetBool("Start"));
	}

	// ----------------------------------------
	// 5. Puzzles

	// BG044: four image dials; 2-0-3-4 (after BG080) solves it, sets its flag and moves to BG043
	[Fact]
	public void Select_lock_opens_on_its_combination_only()
	{
		GameMainScene g = StartGame(FLAG_ID.FLAG_ID_BG080_CLEAR);
		g.ChangeBG(44);
		Frame();
		// Dial 0 twice, 2 three times, 3 three times: the dials read 2-0-3-3, one tap short of
		// 2-0-3-4.
		foreach (int dial in new[] { 0, 0, 2, 2, 2, 3, 3, 3 })
			Tap("BG044", "OnClick", dial);
		GameObject[] img = ((BG044)Room(44)).m_img;
		Assert.Equal(new[] { "m_choice2" }, Shown(img[0].transform));
		Assert.Equal(new[] { "m_choice3" }, Shown(img[3].transform));
		// Time enough for a wrong combination to act, and it must neither set the flag nor move.
		Run(1.5f);
		Assert.False(IsFlag(FLAG_ID.FLAG_ID_BG044_CLEAR));
		Assert.Equal(44, GetBgNo());

		Tap("BG044", "OnClick", 3);
		Until(() => GetBgNo() == 43, 3f, "BG043");
		Assert.True(IsFlag(FLAG_ID.FLAG_ID_BG044_CLEAR));
	}

	// BG019: the last eight taps must read 0-1-0-1-1-0-1-0 (after the patrol light); then BG018
	[Fact]
	public void Sequence_lock_opens_on_its_last_eight_taps()
	{
		GameMainScene g = StartGame(FLAG_ID.FLAG_ID_PATO_CLEAR);
		g.ChangeBG(19);
		Frame();
		int[] code = { 0, 1, 0, 1, 1, 0, 1, 0 };
		// Seven right taps, then 1 where 0 belongs: the last eight are wrong.
		foreach (int no in code.Take(7).Concat(new[] { 1 }))
			Tap("BG019", "OnClick", no);
		Run(1.5f);
		Assert.False(IsFlag(FLAG_ID.FLAG_ID_BG019_CLEAR));
		Assert.Equal(19, GetBgNo());

		// A full right eight after the wrong ones: only the last eight count.
		foreach (int no in code)
			Tap("BG019", "OnClick", no);
		Until(() => GetBgNo() == 18, 3f, "BG018");
		Assert.True(IsFlag(FLAG_ID.FLAG_ID_BG019_CLEAR));
	}

	// BG048: locked, it sends the player to BG049; once BG049 is solved it opens by itself, gives the pliers, closes
	[Fact]
	public void Drawer_opens_after_its_puzzle_and_gives_its_item_once()
	{
		GameMainScene g = StartGame();
		BG048 room = (BG048)Room(48);
		g.ChangeBG(48);
		Tap("BG048", "OnClick");
		// Locked, one tap moves to BG049 at once.
		Assert.Equal(49, GetBgNo());
		Assert.False(room.m_hikidashi.activeSelf);

		// With BG049 solved, entering 48 opens the drawer by itself.
		SetFlag(FLAG_ID.FLAG_ID_BG049_CLEAR);
		g.ChangeBG(48);
		Until(() => room.m_hikidashi.activeSelf, 2f, "drawer open");
		Assert.True(IsFlag(FLAG_ID.FLAG_ID_BG048_OPEN));
		Assert.Contains("audio play GLOBAL_SE_HIKIDASHI_OPEN_NO", Output.ToString());

		Tap("BG048", "OnClick");
		Assert.True(IsFlag(FLAG_ID.FLAG_ID_BG048_ITEM));
		Assert.False(room.m_hikidashiItem.activeSelf);
		Assert.Equal(new[] { (int)ITEM_ID.ITEM_ID_PENCHI }, Bag());
		Assert.Equal((int)ITEM_ID.ITEM_ID_PENCHI, g.GetDetailWindowItemId());
		UntilIo(() => SavedFlag(FLAG_ID.FLAG_ID_BG048_ITEM), "saved");

		// The third tap closes the emptied drawer.
		Tap("BG048", "OnClick");
		Assert.False(room.m_hikidashi.activeSelf);
		Assert.Contains("audio play GLOBAL_SE_HIKIDASHI_CLOSE_NO", Output.ToString());
		Tap("BG048", "OnClick");			// emptied: it stays shut
		Assert.False(room.m_hikidashi.activeSelf);
		Assert.Equal(48, GetBgNo());
	}

	// BG015: the game console only with the game pad chosen; it is used up, sets the flag, then leads to BG020
	[Fact]
	public void Item_use_needs_the_chosen_item()
	{
		GameMainScene g = StartGame(FLAG_ID.FLAG_ID_BG078_ITEM);	// the game pad, from the save
		g.ChangeBG(15);
		Frame();
		// Without the pad chosen, spot 3 only shows the info text and the pad stays in the bag.
		Tap("BG015", "OnClick", 3);
		Assert.Equal(GetStringData("ST_INFO_115"), g.m_infoText.text);
		Assert.Equal(new[] { (int)ITEM_ID.ITEM_ID_GAMEPAD }, Bag());

		// Slot 0 holds the pad; choosing it is what the console needs.
		Tap("ItemList", "OnListClick", 0);
		Tap("BG015", "OnClick", 3);
		// Up while the pad is being used, and gone once the flag is set.
		Assert.True(g.m_clickNgObject.activeSelf);
		Until(() => IsFlag(FLAG_ID.FLAG_ID_BG015_GAME_PAD), 5f, "flag");
		Assert.Empty(Bag());
		Assert.False(g.m_clickNgObject.activeSelf);
		UntilIo(() => SavedFlag(FLAG_ID.FLAG_ID_BG015_GAME_PAD), "saved");

		// Once the pad is used, the same spot leads to BG020.
		Tap("BG015", "OnClick", 3);
		Assert.Equal(20, GetBgNo());
	}

	// ----------------------------------------
	// 6. Item bag

	// Four to a page, paging both ways, a tap selects, a second opens the detail, a third closes it; removing resets
	[Fact]
	public void Item_bag_pages_selects_and_opens_details()
	{
		GameMainScene g = StartGame();
		ItemList list = Get<ItemList>("ItemList");
		// KEY1 twice yields five items, not six: 9 to 12 on page one and the egg, 8, alone on page
		// two.
		foreach (ITEM_ID id in new[] { ITEM_ID.ITEM_ID_KEY1, ITEM_ID.ITEM_ID_KEY2, ITEM_ID.ITEM_ID_KEY3, ITEM_ID.ITEM_ID_KEY4, ITEM_ID.ITEM_ID_EGG, ITEM_ID.ITEM_ID_KEY1 })
			g.SetItemList(id);
		Assert.Equal(new[] { 9, 10, 11, 12 }, Bag());
		Assert.True(list.m_rightButton.GetComponent<Button>().interactable);

		Tap("ItemList", "OnLRButtonClick", true);	// left from the first page: the last one
		Assert.Equal(new[] { 8 }, Bag());
		Tap("ItemList", "OnListClick", 1);			// an empty slot
		Assert.False(list.m_selectImage.activeSelf);
		Tap("ItemList", "OnListClick", 0);
		Assert.True(list.m_selectImage.activeSelf);
		Assert.Equal(ITEM_ID.ITEM_ID_EGG, g.GetSelectItem());
		Assert.False(g.IsDetailWindowOpen());

		Tap("ItemList", "OnListClick", 0);
		Until(g.IsDetailWindow, 3f, "detail window");
		Assert.Equal(new[] { "Detail008" }, Shown(Field<GameObject>(Get<DetailWindow>("DetailWindow"), "m_itemParent").transform));
		Tap("ItemList", "OnListClick", 0);
		Until(() => !g.IsDetailWindowOpen(), 3f, "closed");

		g.UnsetItemList(ITEM_ID.ITEM_ID_EGG);
		// With the egg gone four remain: one page, shown again, with the right button disabled.
		Assert.Equal(new[] { 9, 10, 11, 12 }, Bag());
		Assert.False(list.m_selectImage.activeSelf);
		Assert.False(list.m_rightButton.GetComponent<Button>().interactable);
		// With a single page, paging changes nothing.
		Tap("ItemList", "OnLRButtonClick", false);
		Assert.Equal(new[] { 9, 10, 11, 12 }, Bag());
	}

	// The board's detail takes the pliers (not itself): both go, the die comes, flagged and saved
	[Fact]
	public void Kanagata_joins_the_pliers_and_the_board()
	{
		GameMainScene g = StartGame(FLAG_ID.FLAG_ID_BG007_RIGHT_ITEM, FLAG_ID.FLAG_ID_BG048_ITEM);
		Assert.Equal(new[] { (int)ITEM_ID.ITEM_ID_ITA, (int)ITEM_ID.ITEM_ID_PENCHI }, Bag());
		Tap("ItemList", "OnListClick", 0);
		OpenDetail(g, ITEM_ID.ITEM_ID_ITA);
		// With the board itself selected the tap does nothing, and both items stay.
		Tap("Detail005", "OnClick");
		Assert.Equal(2, Bag().Length);

		// Slot 1 holds the pliers.
		Tap("ItemList", "OnListClick", 1);
		Tap("Detail005", "OnClick");
		Assert.Equal(new[] { (int)ITEM_ID.ITEM_ID_KANAGATA }, Bag());
		Assert.Equal((int)ITEM_ID.ITEM_ID_KANAGATA, g.GetDetailWindowItemId());
		Assert.True(Find("Detail018").activeSelf);
		UntilIo(() => SavedFlag(FLAG_ID.FLAG_ID_KANAGATA_GET), "saved");
	}

	// The patrol light: open, look at the empty slot; another item closes it again; the battery lights it
	[Fact]
	public void Pato_takes_the_battery()
	{
		GameMainScene g = StartGame(FLAG_ID.FLAG_ID_BG070_ITEM);		// the battery
		g.SetItemList(ITEM_ID.ITEM_ID_PATO);
		OpenDetail(g, ITEM_ID.ITEM_ID_PATO);
		GameObject[] img = Get<Pato>("Detail003").m_img;
		string Showing() { return string.Join(",", img.Where(o => o.activeSelf).Select(o => o.name)); }
		Assert.Equal("m_img0", Showing());
		// Two taps: the light opens, then the empty slot shows as m_img2.
		Tap("Detail003", "OnClick");
		Tap("Detail003", "OnClick");
		Assert.Equal("m_img2", Showing());
		Tap("ItemList", "OnListClick", 1);			// the light itself
		Tap("Detail003", "OnClick");
		Assert.Equal("m_img1", Showing());
		Assert.False(IsFlag(FLAG_ID.FLAG_ID_PATO_CLEAR));

		// Opened again before the battery is chosen.
		Tap("Detail003", "OnClick");
		Tap("ItemList", "OnListClick", 0);			// the battery
		Tap("Detail003", "OnClick");
		Assert.Equal("m_img3", Showing());
		Assert.True(IsFlag(FLAG_ID.FLAG_ID_PATO_CLEAR));
		// The battery is used up; the light stays in the bag.
		Assert.Equal(new[] { (int)ITEM_ID.ITEM_ID_PATO }, Bag());
		Assert.True(Room(3).GetComponent<Animator>().GetBool("Start"));
		UntilIo(() => SavedFlag(FLAG_ID.FLAG_ID_PATO_CLEAR), "saved");
	}

	// BookA opens on "next" and closes on "back"; BookC turns three pages forward and back, and stops at both ends
	[Fact]
	public void Books_turn_their_pages()
	{
		GameMainScene g = StartGame();
		OpenDetail(g, ITEM_ID.ITEM_ID_BOOKA);
		BookA a = Get<BookA>("Detail001");
		Assert.Equal(GetStringData("ST_INFO_001"), a.m_text.text);
		Tap("Detail001", "OnClick", 0);
		Assert.False(a.m_page.activeSelf);
		Tap("Detail001", "OnClick", 1);
		Assert.True(a.m_page.activeSelf);
		Assert.Contains("audio play GLOBAL_SE_MAGAZINE_NO", Output.ToString());
		Tap("Detail001", "OnClick", 0);
		Assert.False(a.m_page.activeSelf);

		OpenDetail(g, ITEM_ID.ITEM_ID_BOOKC);
		BookC c = Get<BookC>("Detail030");
		string Pages() { return string.Join(",", c.m_page.Where(p => p.activeSelf).Select(p => p.name)) + (c.m_back.activeSelf ? "+back" : ""); }
		// A closed book shows no page and no back button.
		Assert.Equal("", Pages());
		Assert.True(c.m_kyougaku.activeSelf);
		Assert.Equal(GetStringData("ST_INFO_100"), c.m_text[1].text);
		// Going back on the closed book keeps it closed.
		Tap("Detail030", "OnClick", 0);
		Assert.Equal("", Pages());
		// Four forward taps over three pages stop at the last one, m_page2; two backs from m_page1
		// close it.
		for (int i = 0; i < 4; i++) Tap("Detail030", "OnClick", 1);
		Assert.Equal("m_page2+back", Pages());
		Tap("Detail030", "OnClick", 0);
		Assert.Equal("m_page1+back", Pages());
		Tap("Detail030", "OnClick", 0);
		Tap("Detail030", "OnClick", 0);
		Assert.Equal("", Pages());
	}

	// ----------------------------------------
	// Sound: the tap water (after the clear) loops on its own channel until the tap is turned off or the game is left

	[Fact]
	public void Tap_water_loops_until_turned_off_or_left()
	{
		GameMainScene g = StartGame(FLAG_ID.FLAG_ID_CLEAR, FLAG_ID.FLAG_ID_SCRIPT_SP_001);
		int water = (int)GLOBAL_SE_DEFINE.GLOBAL_SE_WATER_NO;
		Tap("GameMainScene", "ChangeBG", 40);
		Tap("BG040", "OnClick", 0);
		Run(3f);	// three lengths of the one-second clip
		Assert.True(g.IsSePlay(water));
		Assert.False(g.IsSePlay((int)GLOBAL_SE_DEFINE.GLOBAL_SE_JAGUCHI_NO));
		Tap("BG040", "OnClick", 0);
		Assert.False(g.IsSePlay(water));
		Assert.Contains("audio stop GLOBAL_SE_WATER_NO", Output.ToString());

		Tap("BG040", "OnClick", 0);
		Assert.True(g.IsSePlay(water));
		Tap("GameMainScene", "ChangeBG", 39);	// leaving the room stops it; back in 40 the tap is off again
		Assert.False(g.IsSePlay(water));
		Tap("GameMainScene", "ChangeBG", 40);
		// Cleared so the counts below see only these two taps.
		Output.GetStringBuilder().Clear();
		Tap("BG040", "OnClick", 0);
		Tap("BG040", "OnClick", 0);
		// On, then off: exactly one play and one stop.
		Assert.Single(Output.ToString().Split('\n'), l => l.StartsWith("audio play GLOBAL_SE_WATER_NO"));
		Assert.Single(Output.ToString().Split('\n'), l => l.StartsWith("audio stop GLOBAL_SE_WATER_NO"));
		Run(1f);	// the four channels free again

		Tap("BG040", "OnClick", 0);
		Assert.True(g.IsSePlay(water));
		// Going to the title stops the loop too.
		g.ToTitle();
		Assert.False(g.IsSePlay(water));
	}
}
