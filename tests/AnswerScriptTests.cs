// Jobs 10-12: the ad-unlocked answers and the hint, the story scripts, the clear and the card script.
using System;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GlobalData;

public class AnswerScriptTests : GameTest
{
	const AliLanguage.ALI_LANGUAGE JA = AliLanguage.ALI_LANGUAGE.ALI_LANGUAGE_JA;
	const AliLanguage.ALI_LANGUAGE EN = AliLanguage.ALI_LANGUAGE.ALI_LANGUAGE_EN;
	/// <summary>
	/// The language is a static that tests set, so it is captured when the test class is built and
	/// put back in Dispose; without this, a later test would run in whatever language the last one
	/// chose.
	/// </summary>
	readonly AliLanguage.ALI_LANGUAGE m_lang = AliLanguage.g_lang;

	public override void Dispose()
	{
		AliLanguage.g_lang = m_lang;
		base.Dispose();
	}

	// ----------------------------------------
	// 10 Answers and hints

	[Fact]
	public void AnswerWithoutAdEndsInMessageAndStaysLocked()
	{
		StartGame();
		Menu menu = OpenMenu();
		// Index 10 is the answer button; while the answers are still locked, it first asks the
		// question checked next.
		Escape102Host.Tap("Menu", "OnClick", 10);
		Assert.Equal(GetStringData("ST_MENU003"), Message());
		// Button 0 is yes and button 1 is no in this question. No rewarded ad was served, so the
		// request fails with no fill, and the game shows ST_MENU001 instead of unlocking.
		Escape102Host.Tap("PurposeWindow", "OnButtonClick", 0);
		UntilIo(() => Message() == GetStringData("ST_MENU001"), "ST_MENU001");
		Assert.Contains("log GoogleAdsFailed:no fill", Output.ToString());
		Assert.False(IsAnswerFlag(0));
		Assert.False(menu.m_answerBG.activeSelf);
		Assert.False(menu.m_adBg.activeSelf);
		Assert.False(Field<GameObject>(Escape102Host.Get<MyBanner>("MyBannerCanvas"), "m_banner").activeSelf);
		// "no" to the question asks nothing more
		Escape102Host.Tap("PurposeWindow", "OnButtonClick", 0);
		Escape102Host.Tap("Menu", "OnClick", 10);
		Escape102Host.Tap("PurposeWindow", "OnButtonClick", 1);
		Escape102Host.Run(1f);
		Assert.Null(Message());
		// A single failure line proves that answering no made no second ad request.
		Assert.Single(Output.ToString().Split('\n'), l => l.StartsWith("log GoogleAdsFailed"));
	}

	[Fact]
	public void RewardedAdUnlocksAnswerSavesItAndScrollsToCurrentEntry()
	{
		// the current step is the third entry (glasses and the left brick taken)
		StartGame(FLAG_ID.FLAG_ID_BG002_ITEM, FLAG_ID.FLAG_ID_BG007_LEFT_ITEM);
		Menu menu = OpenMenu();
		ScrollRect scroll = Field<ScrollRect>(menu, "m_scrollRect");
		// Queues an ad for the next request, so this yes ends in the reward rather than the
		// no-fill path above.
		GoogleMobileAds.Api.RewardBasedVideoAd.ServeNextForTest();
		Escape102Host.Tap("Menu", "OnClick", 10);
		Escape102Host.Tap("PurposeWindow", "OnButtonClick", 0);
		Until(() => menu.m_answerBG.activeSelf, 10f, "answer list");
		Assert.True(IsAnswerFlag(0));
		Assert.False(IsAnswerFlag(1));
		// 1 - 2/16 gives 0.875, compared to four decimal places.
		Assert.Equal(1f - 2f / 16f, scroll.verticalNormalizedPosition, 4);
		UntilIo(() => Saved()?.answer1 == true, "answer flag saved");
		// unlocked: the next ask opens the list at once, without a question or an ad
		Escape102Host.Tap("Menu", "OnAnswerBack");
		// Moving the list to the bottom first proves that the reopen below scrolls to the current
		// entry again rather than keeping the old position.
		scroll.verticalNormalizedPosition = 0;
		Escape102Host.Tap("Menu", "OnClick", 10);
		// No message means no question and no ad step once the answer flag is set.
		Assert.Null(Message());
		Assert.True(menu.m_answerBG.activeSelf);
		Assert.Equal(1f - 2f / 16f, scroll.verticalNormalizedPosition, 4);
	}

	[Theory]
	[InlineData(false, "ST_MENU025", "ST_MENU028")]
	[InlineData(true, "ST_MENU026", "ST_MENU031")]
	public void HintQuestionOpensHintPanelOnYes(bool clear, string question, string title)
	{
		// The two flags switch both the question asked and the hint panel's title to the
		// after-clear strings.
		if (clear) StartGame(FLAG_ID.FLAG_ID_CLEAR, FLAG_ID.FLAG_ID_SCRIPT_SP_001);
		else StartGame();
		Menu menu = OpenMenu();
		Assert.True(menu.m_hint.activeSelf);
		Escape102Host.Tap("Menu", "OnClick", 12);
		Assert.Equal(GetStringData(question), Message());
		// No leaves the hint panel closed; yes, after asking again, opens it.
		Escape102Host.Tap("PurposeWindow", "OnButtonClick", 1);
		Assert.False(menu.m_hintBG.activeSelf);
		Escape102Host.Tap("Menu", "OnClick", 12);
		Escape102Host.Tap("PurposeWindow", "OnButtonClick", 0);
		Assert.True(menu.m_hintBG.activeSelf);
		Assert.Equal(GetStringData(title), menu.m_hintTitle.text);
		Escape102Host.Tap("Menu", "OnHintBack");
		Assert.False(menu.m_hintBG.activeSelf);
	}

	// ----------------------------------------
	// 11 Story scripts

	// The opening on a new game. Japanese: ruby over 台所, the Japanese-letters line skipped, first choice;
	// English: no ruby, that line shown, second choice.
	[Theory]
	[InlineData(true, 0)]
	[InlineData(false, 1)]
	public void OpeningTypesTextTapsThroughChoosesAndEnds(bool japanese, int choice)
	{
		BootToTitle();
		// Set before the start tap, so the names and lines checked below come out in that
		// language.
		AliLanguage.g_lang = japanese ? JA : EN;
		Escape102Host.Tap("TitleScene", "OnStartClick");
		Until(() => Escape102Host.SceneName == "GameMainScene", 5f, "game");
		AliScript script = Escape102Host.Get<AliScript>("AliScript");
		AliText window = script.m_windowText;
		CeapChara me = Escape102Host.Get<CeapChara>("Chara1"), granny = Escape102Host.Get<CeapChara>("Chara2");

		// the fade-in ends before the first line types
		Until(() => window.m_mainText[0].text != "", 10f, "first line");
		Assert.True(FadedIn());
		Assert.True(Visible(me) && !Visible(granny));
		Assert.True(Escape102Host.Find("ScriptBg100") != null && Escape102Host.Find("ScriptBg101") == null);
		Assert.Equal(japanese ? "わたし" : "Me", script.m_nameText.text);
		string first = japanese ? "ん……ここは、おばあちゃんの家？" : "Mm... Is this Grandma's house?";
		// Mid-typing the window holds a strict prefix of the line; StartsWith takes the expected
		// start first, so this checks that the line begins with what is shown.
		Assert.NotEqual(first, window.m_mainText[0].text);
		Assert.StartsWith(window.m_mainText[0].text, first);
		Tap();	// completes the line
		Assert.Equal(first, window.m_mainText[0].text);
		Tap();	// next line, typed to its end
		Until(window.IsEnd, 5f, "second line");
		Assert.Equal(japanese ? "台所から、あまいにおいがする。" : "A sweet smell comes from the kitchen.", window.m_mainText[0].text);
		// Trim drops any padding around the reading; the English line has no ruby, so it must be
		// empty.
		Assert.Equal(japanese ? "だいどころ" : "", window.m_rubyText[0].text.Trim());
		// Checked before the next tap, so the assert after it shows that this tap plays the sound.
		Assert.DoesNotContain("GLOBAL_SE_KEY_NO", Output.ToString());

		Tap();	// the lock's sound, a surprised face, no name
		Assert.Contains("audio play GLOBAL_SE_KEY_NO", Output.ToString());
		Assert.Equal("", script.m_nameText.text);
		Assert.True(Face(me, 6) && !Face(me, 1));
		Tap(); Tap();	// I step aside to the left, then Grandma appears on the right
		// Two 0.2 s pauses leave the slide part way, strictly between 0 and -120; it reaches
		// exactly -120 by the time Grandma is visible.
		Assert.True(me.transform.localPosition.x > -120 && me.transform.localPosition.x < 0);
		Until(() => Visible(granny), 2f, "Grandma");
		Assert.Equal(-120f, me.transform.localPosition.x);
		Assert.Equal(120f, granny.transform.localPosition.x);
		Assert.Equal(japanese ? "おばあちゃん" : "Grandma", script.m_nameText.text);
		Until(window.IsEnd, 5f, "two lines");
		Assert.Equal(japanese ? "かくしてあるよ。" : "somewhere in this house.", window.m_mainText[1].text);

		// As in the rest of this test, one tap completes the typing and the next moves on.
		Tap(); Tap();
		if (!japanese)
		{
			Until(window.IsEnd, 5f, "Japanese letters line");
			Assert.Equal("Some puzzles use Japanese letters.", window.m_mainText[0].text);
			Tap(); Tap();
		}
		Until(window.IsEnd, 5f, "question");
		Assert.Equal(japanese ? "自分で探してみるかい？" : "Will you look for it yourself?", window.m_mainText[0].text);
		Assert.Equal(japanese ? "ちょっと不安…" : "I'm a bit nervous...", script.m_selectButton.m_buttonText[1].text);
		// The value stays at 2 across the taps below, showing that only the select button's own
		// click passes the choice.
		Assert.Equal(2, script.m_selectButton.GetComponent<Animator>().GetInteger("Button"));
		Tap(); Tap();	// taps do not pass a choice
		Assert.Equal(2, script.m_selectButton.GetComponent<Animator>().GetInteger("Button"));
		Escape102Host.Tap("SelectButton", "OnClick", choice);
		string answer = choice == 0 ? (japanese ? "うん" : "Yes!") : (japanese ? "だいじょうぶ" : "Don't worry.");
		Until(() => window.m_mainText[0].text.StartsWith(answer), 5f, "answer");
		// Face 4 goes with the first answer and face 7 with the second.
		Assert.True(Face(me, choice == 0 ? 4 : 7));
		Assert.True(Visible(granny));

		Tap(); Tap();	// Grandma leaves, my face is back to normal
		Until(window.IsEnd, 5f, "last line");
		Assert.False(Visible(granny));
		Assert.True(Face(me, 1));
		Assert.Equal(japanese ? "家の中を調べて、鍵を見つけよう！" : "Search the house and find the key!", window.m_mainText[0].text);
		// The opening's flag is set only when the script stops, not on its last line.
		Assert.False(IsFlag(FLAG_ID.FLAG_ID_SCRIPT_001));
		Tap(); Tap();
		Until(script.IsStop, 2f, "end of the opening");
		Assert.True(IsFlag(FLAG_ID.FLAG_ID_SCRIPT_001));
		// Called directly once the opening has stopped, with a fade the comment says takes no
		// time, so one Frame is enough to see the new alpha.
		Escape102Host.Get<GameMainScene>("GameMainScene").ScriptSetCharaAlpha(new[] { 1, 51, 0 }, null);	// a fade of no time
		Escape102Host.Frame();
		Assert.Equal(0.2f, me.m_image[0].color.a);
		UntilIo(() => Saved() != null && AliMain.GetBitArray(Saved().flag, (int)FLAG_ID.FLAG_ID_SCRIPT_001), "saved");
	}

	// A line wider than the window breaks (a full stop stays on its line), the fourth line waits for a tap that
	// scrolls the window up, and a coloured word types with its closing tag
	[Fact]
	public void StoryWindowWrapsScrollsAndClosesTagsWhileTyping()
	{
		StartGame();
		AliText window = Escape102Host.Get<AliScript>("AliScript").m_windowText;
		// The first line, a coloured あい, eighteen う and a full stop, is too wide for the window;
		// えお wraps to the next line, and two more lines follow, so the text is four lines in a
		// three-line window.
		window.SetText("<color=#f00>あい</color>" + new string('う', 18) + "。えお\n二\n三四");
		Until(() => window.m_mainText[0].text != "", 1f, "typing");
		// A single typed letter inside the colour tag already carries its closing tag, so the
		// partial text is always well formed.
		Assert.Equal("<color=#f00>あ</color>", window.m_mainText[0].text);
		Until(() => window.m_mainText[2].text == "二", 10f, "three lines");
		Assert.Equal("<color=#f00>あい</color>" + new string('う', 18) + "。", window.m_mainText[0].text);
		Assert.Equal("えお", window.m_mainText[1].text);
		Escape102Host.Run(1f);
		Assert.False(window.IsEnd());
		// While text remains, the click scrolls the window up by one line and returns false; it
		// returns true only once everything is shown, as checked below.
		Assert.False(window.OnClick());
		Assert.Equal(new[] { "えお", "二", "" }, window.m_mainText.Select(t => t.text));
		Until(() => window.m_mainText[2].text != "", 1f, "fourth line typing");
		Assert.Equal("三", window.m_mainText[2].text);	// from its first letter
		Until(window.IsEnd, 2f, "fourth line");
		Assert.Equal("三四", window.m_mainText[2].text);
		Assert.True(window.OnClick());
		// a closing tag with nothing open is typed as it stands
		Thread typing = new Thread(() => window.SetText("あ</b>い")) { IsBackground = true };
		typing.Start();
		Assert.True(typing.Join(2000), "SetText did not return");
		Until(window.IsEnd, 2f, "stray tag");
		Assert.Equal("あ</b>い", window.m_mainText[0].text);
	}

	// After the clear, the next game plays script 6, which ends asking for a review: yes opens the store page
	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	public void AfterClearScriptAsksForReview(int button)
	{
		StartGame(FLAG_ID.FLAG_ID_CLEAR);
		AliScript script = Escape102Host.Get<AliScript>("AliScript");
		// Taps at most ten times, stopping as soon as the review question appears.
		for (int i = 0; i < 10 && Message() == null; i++) Tap();
		Assert.Equal(GetStringData("ST_GAME001"), Message());
		Until(script.IsStop, 2f, "end of script 6");
		Assert.True(IsFlag(FLAG_ID.FLAG_ID_SCRIPT_SP_001));
		Escape102Host.Tap("PurposeWindow", "OnButtonClick", button);
		Escape102Host.Frame();
		const string store = "url https://play.google.com/store/apps/details?id=com.ValtaNor.Escape102";
		// OpenURL in the host prints the URL, so the store line appears only for yes (button 0).
		Assert.Equal(button == 0, Output.ToString().Contains(store));
	}

	// ----------------------------------------
	// 12 Clear

	[Fact]
	public void DoorOfBG057PlaysEndingSetsClearSavesAndReturnsToTitle()
	{
		BootToTitle();
		// Set before StartGame; the assert below checks that the game opens on BG057.
		SetBgNo(57);
		StartGame(FLAG_ID.FLAG_ID_BG058_CLEAR, FLAG_ID.FLAG_ID_BG057_CLEAR);
		Assert.NotNull(Escape102Host.Find("BG057"));
		Escape102Host.Tap("BG057");
		Assert.Contains("audio play GLOBAL_SE_DOOR_OPEN_NO", Output.ToString());
		AliScript script = Escape102Host.Get<AliScript>("AliScript");
		Until(() => script.m_windowText.m_mainText[0].text != "", 5f, "ending");
		Assert.True(Escape102Host.Find("ScriptBg101") != null);
		// Taps at most twenty times until either language's end marker is shown; the clear flag
		// must still be unset at that point.
		for (int i = 0; i < 20 && !script.m_windowText.m_mainText.Any(t => t.text.Contains("THE END") || t.text.Contains("おしまい")); i++) Tap();
		Assert.False(IsFlag(FLAG_ID.FLAG_ID_CLEAR));
		Tap(); Tap();
		Until(() => Escape102Host.SceneName == "TitleScene", 10f, "title");
		Assert.True(IsFlag(FLAG_ID.FLAG_ID_CLEAR));
		Assert.Contains("audio stop BGM_TITLE", Output.ToString());
		UntilIo(() => Saved() != null && AliMain.GetBitArray(Saved().flag, (int)FLAG_ID.FLAG_ID_CLEAR), "clear saved");
	}

	// Cards are counted from the saved flags; the eleventh starts script 7 once, ten do nothing
	[Theory]
	[InlineData(10)]
	[InlineData(11)]
	public void ElevenCardsStartCardScript(int cards)
	{
		// Eleven card flags; Take keeps the first ten or all eleven.
		FLAG_ID[] cardFlags = { FLAG_ID.FLAG_ID_BG005_ITEM, FLAG_ID.FLAG_ID_BG007_LEFT_ITEM2, FLAG_ID.FLAG_ID_BG026_ITEM,
			FLAG_ID.FLAG_ID_BG040_ITEM2, FLAG_ID.FLAG_ID_BG050_ITEM2, FLAG_ID.FLAG_ID_BG054_ITEM2, FLAG_ID.FLAG_ID_BG069_ITEM,
			FLAG_ID.FLAG_ID_BG072_ITEM, FLAG_ID.FLAG_ID_BG076_CARD, FLAG_ID.FLAG_ID_BG083_ITEM2, FLAG_ID.FLAG_ID_BG085_ITEM };
		SaveData save = new SaveData();
		// The opening and after-clear script flags are set too, so neither of those scripts plays
		// and only the card script can start.
		foreach (FLAG_ID f in cardFlags.Take(cards).Concat(new[] { FLAG_ID.FLAG_ID_SCRIPT_001, FLAG_ID.FLAG_ID_CLEAR, FLAG_ID.FLAG_ID_SCRIPT_SP_001 }))
			AliMain.SetBitArray(save.flag, (int)f);
		WriteSave(save);
		BootToTitle();
		Escape102Host.Tap("TitleScene", "OnStartClick");
		Until(() => Escape102Host.SceneName == "GameMainScene" && FadedIn(), 10f, "game");
		GameMainScene game = Escape102Host.Get<GameMainScene>("GameMainScene");
		Assert.True(game.m_card.activeSelf);
		Assert.Equal(cards.ToString(), game.m_cardNumText.text);
		AliScript script = Escape102Host.Get<AliScript>("AliScript");
		// RunUntil reports whether the window got text within three seconds, which tells whether
		// the card script started.
		bool started = Escape102Host.RunUntil(() => script.m_windowText.m_mainText[0].text != "", 3f);
		Assert.Equal(cards == 11, started);
		if (!started) return;
		for (int i = 0; i < 10 && !script.IsStop(); i++) Tap();
		Assert.True(script.IsStop());
		Assert.True(IsFlag(FLAG_ID.FLAG_ID_SCRIPT_SP_002));
		// One more second with the script still stopped and Start false on its animator shows that
		// the card script does not start again.
		Escape102Host.Run(1f);
		Assert.True(script.IsStop());
		Assert.False(script.GetComponent<Animator>().GetBool("Start"));
	}

	// ----------------------------------------

	static Menu OpenMenu()
	{
		Escape102Host.Tap("GameMainScene", "MenuButtonClick");
		return Escape102Host.Get<Menu>("Menu");
	}

	// A tap on the story window, then the frames of a short pause
	static void Tap()
	{
		Escape102Host.Tap("AliScript", "TouchFunc");
		Escape102Host.Run(0.2f);
	}

	/// <summary>
	/// A character counts as shown when its first child object is active.
	/// </summary>
	static bool Visible(AliScriptChara chara) { return chara.transform.GetChild(0).gameObject.activeSelf; }

	/// <summary>
	/// Faces are numbered children under Body/face; only the active one is shown.
	/// </summary>
	static bool Face(AliScriptChara chara, int no) { return chara.transform.Find("Body/face/face" + no).gameObject.activeSelf; }
}
