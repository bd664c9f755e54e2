// Jobs 13-15: the credits, the ads through MainSceneClass, AliHttp and the own-ad banner (MyBanner).
// Every request goes to 127.0.0.1: a listener of the test's own, or a port nothing listens on.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GlobalData;

public class CreditAdsHttpTests : GameTest
{
	// ----------------------------------------
	// 13 Credits

	[Fact]
	public void CreditsShowTextsOpenLinksAndGoBackToTitle()
	{
		BootToTitle();
		Escape102Host.Tap("TitleScene", "OnCreditClick");
		Until(() => Escape102Host.SceneName == "CreditScene", 5f, "credits");
		Escape102Host.Tap("CreditScene", "OnBackClick");	// still fading in: not taken
		Until(FadedIn, 5f, "fade-in");
		// Running a full second after the fade-in without any scene change shows that the back tap
		// made while fading in was dropped rather than queued.
		Escape102Host.Run(1f);
		Assert.Equal("CreditScene", Escape102Host.SceneName);
		Assert.Equal(GetStringData("ST_CREDIT001"), Escape102Host.Get<Text>("PresentedText").text);
		Assert.Equal(GetStringData("ST_CREDIT002"), Escape102Host.Get<Text>("ImageText").text);
		Assert.Equal(GetStringData("ST_CREDIT004"), Escape102Host.Get<Text>("SoundText").text);
		// Equality with the table entry alone would also pass if both lookups came back empty, so
		// the text must also be non-empty.
		Assert.NotEqual("", Escape102Host.Get<Text>("SoundText").text);
		Escape102Host.Tap("CreditScene", "OnLinkClick", (int)CREDIT_LINK_ID.CREDIT_LINK_VALTANOR_ID);
		Escape102Host.Tap("CreditScene", "OnLinkClick", (int)CREDIT_LINK_ID.CREDIT_LINK_THE_MATCHMAKERS_ID);
		// Only lines starting with "url " are compared, in order, so each link tap must log
		// exactly one URL and nothing else may log one.
		Assert.Equal(new[] { "url https://www.studio-one.example", "url http://audio-works.example/m2/index.html" },
			Lines().Where(l => l.StartsWith("url ")));
		Escape102Host.Tap("CreditScene", "OnBackClick");
		Until(() => Escape102Host.SceneName == "TitleScene", 5f, "title");
	}

	// ----------------------------------------
	// 14 Ads

	[Fact]
	public void BannersStartOnceAndAgainOnlyAfterStop()
	{
		BootToTitle();
		MainSceneClass main = Escape102Host.Get<MainSceneClass>("MainSceneCamera");
		main.BannerStart();
		// The top banner start comes while the bottom one is already started, and the count below
		// still expects a single start line.
		main.TopBannerStart();
		Escape102Host.Run(0.5f);
		Assert.Equal(1, Count("log Google AD Start"));	// no nend banner here: it falls back to Google's
		main.BannerStart();
		Escape102Host.Run(0.5f);
		Assert.Equal(1, Count("log Google AD Start"));
		// Stopping clears the started state: only a start made after BannerStop logs again, which
		// raises the count to 2.
		main.BannerStop();
		Escape102Host.Run(0.5f);
		main.BannerStart();
		Escape102Host.Run(0.5f);
		Assert.Equal(2, Count("log Google AD Start"));
	}

	[Fact]
	public void RewardRequestEndsWithoutAdAndSucceedsOnlyWhenServed()
	{
		BootToTitle();
		MainSceneClass main = Escape102Host.Get<MainSceneClass>("MainSceneCamera");
		main.StartAd();
		// IsStopAd turns false as soon as a request starts and true again when it ends, whether or
		// not an ad was served.
		Assert.False(main.IsStopAd());
		Until(main.IsStopAd, 5f, "no ad");
		Assert.False(main.IsSuccessAd());
		Assert.Equal(1, Count("log GoogleAdsFailed:no fill"));
		// ServeNextForTest fills only the following request; the request after it finds no ad
		// again, as the third StartAd shows.
		GoogleMobileAds.Api.RewardBasedVideoAd.ServeNextForTest();
		main.StartAd();
		Until(main.IsStopAd, 5f, "served ad");
		Assert.True(main.IsSuccessAd());
		main.StartAd();	// the next request starts unrewarded
		Assert.False(main.IsSuccessAd());
		Until(main.IsStopAd, 5f, "no ad again");
		Assert.False(main.IsSuccessAd());
		// with no Google ids the request ends unrewarded too
		main.AdInit(true, "", "", "", "", "", false, false, "", "", "");
		main.StartAd();
		Until(main.IsStopAd, 5f, "no Google ids");
		Assert.False(main.IsSuccessAd());
	}

	// ----------------------------------------
	// 15 AliHttp and MyBanner

	[Fact]
	public void PostReadsJsonTextAndBytesFromLocalServer()
	{
		// The server answers by path: /json gets an object with ERROR_NO 2, /text gets plain text,
		// and any other path gets three characters whose UTF-8 bytes the binary request must
		// return unchanged.
		using (Server server = new Server(path =>
			path == "/json" ? (200, "{\"ERROR_NO\":2,\"NAME\":\"banner\"}") :
			path == "/text" ? (200, "plain answer") : (200, "\u0001\u0002\u00ff")))
		{
			BootToTitle();
			// One AliHttp instance serves all three requests in turn, and each request is waited
			// on with IsEnd before the next starts.
			AliHttp http = Escape102Host.Get<AliHttp>("MyBannerCanvas");
			WWWForm form = new WWWForm();
			form.AddField("ID", "Escape102");

			http.HttpRequest(server.Url + "json", form);
			UntilIo(http.IsEnd, "json");
			// GetErrorNo reports the ERROR_NO from the parsed body: 2 here comes back as
			// RESULT_ERROR_NO_DBERROR.
			Assert.Equal(ALI_RESULT_ERROR_NO.RESULT_ERROR_NO_DBERROR, http.GetErrorNo());
			Assert.Equal("banner", ((Dictionary<string, object>)http.GetResultData())["NAME"]);
			Assert.Equal("ID=Escape102", server.Bodies.Last());
			// HttpRequest adds a t parameter to every URL, after ? when the URL has no query and
			// after & when it has one, as the /text request shows.
			Assert.StartsWith("/json?t=", server.Urls.Last());

			// With the third argument false the reply is kept as text and not parsed as JSON.
			http.HttpRequest(server.Url + "text?a=1", null, false);
			UntilIo(http.IsEnd, "text");
			Assert.Equal(ALI_RESULT_ERROR_NO.RESULT_ERROR_NO_NON, http.GetErrorNo());
			Assert.Equal("plain answer", http.GetResultText());
			Assert.StartsWith("/text?a=1&t=", server.Urls.Last());

			// With the fourth argument true the raw reply bytes are kept and read back through
			// GetResultByte.
			http.HttpRequest(server.Url + "bin", null, false, true);
			UntilIo(http.IsEnd, "bytes");
			Assert.Equal(ALI_RESULT_ERROR_NO.RESULT_ERROR_NO_NON, http.GetErrorNo());
			Assert.Equal(Encoding.UTF8.GetBytes("\u0001\u0002\u00ff"), http.GetResultByte());
		}
	}

	[Theory]
	[InlineData(0, "", ALI_RESULT_ERROR_NO.RESULT_ERROR_NO_NETWORK)]	// nothing listens
	[InlineData(500, "{\"ERROR_NO\":0}", ALI_RESULT_ERROR_NO.RESULT_ERROR_NO_DBERROR)]
	[InlineData(200, "[0]", ALI_RESULT_ERROR_NO.RESULT_ERROR_NO_DBERROR)]	// JSON, but not an object
	public void FailedPostGivesErrorNumber(int status, string body, ALI_RESULT_ERROR_NO expected)
	{
		// When status is 0 no listener is created, and a using block over a null reference simply
		// disposes nothing.
		using (Server server = status == 0 ? null : new Server(path => (status, body)))
		{
			BootToTitle();
			AliHttp http = Escape102Host.Get<AliHttp>("MyBannerCanvas");
			// UnusedPort gives a port with nothing listening, so the connection fails and is
			// reported as a network error; the other cases get a 500 status or a JSON array, and
			// both are reported as database errors.
			http.HttpRequest(server != null ? server.Url : "http://127.0.0.1:" + UnusedPort() + "/", new WWWForm());
			UntilIo(http.IsEnd, "answer");
			Assert.Equal(expected, http.GetErrorNo());
		}
	}

	// With no reward video, the answer's ad falls back to the own banner: from a server that answers, it shows at the
	// bottom for 40 seconds, counting down, then the answer opens
	[Fact]
	public void OwnBannerFromLocalServerShowsCountsDownAndUnlocksAnswer()
	{
		using (Server server = new Server(path => (200, "{\"ERROR_NO\":0}")))
		{
			MyBanner banner = Escape102Host.Get<MyBanner>("MyBannerCanvas");
			// The server URL is set on MyBanner before StartGame, so the banner's request goes to
			// the local listener.
			Placeholders.Set(banner, "m_serverUrl", server.Url);
			GameObject shown = Field<GameObject>(banner, "m_banner");
			StartGame();
			Escape102Host.Tap("GameMainScene", "MenuButtonClick");
			Menu menu = Escape102Host.Get<Menu>("Menu");
			Text count = Field<Text>(menu, "m_adNum");
			// Menu entry 10 followed by the purpose window's first button asks for the answer's
			// ad, which falls back to MyBanner and its single POST.
			Escape102Host.Tap("Menu", "OnClick", 10);
			Escape102Host.Tap("PurposeWindow", "OnButtonClick", 0);
			UntilIo(() => shown.activeSelf, "own banner");
			Assert.True(banner.IsSuccess());
			Assert.Equal("ID=Escape102", server.Bodies.Single());
			// With integer division 540 * 50 / 320 is 84, so the banner's centre sits at -(960 -
			// 84) / 2 = -438.
			Assert.Equal(-(960 - 540 * 50 / 320) / 2f, shown.transform.localPosition.y);	// 540 x 84 at the bottom
			// One frame lets the menu write the countdown's first value.
			Escape102Host.Frame();
			Assert.Equal("40", count.text);
			Assert.True(menu.m_adBg.activeSelf);
			// At 1.1 seconds the count reads 39; 38 more seconds make 39.1, still short of 40, so
			// the answer stays locked.
			Escape102Host.Run(1.1f);
			Assert.Equal("39", count.text);
			Escape102Host.Run(38f);
			Assert.False(IsAnswerFlag(0));
			// Within three more seconds the 40-second mark passes, the answer opens, and the
			// banner, the ad background and any message are cleared.
			Until(() => menu.m_answerBG.activeSelf, 3f, "answer after 40 s");
			Assert.True(IsAnswerFlag(0));
			Assert.False(shown.activeSelf);
			Assert.False(menu.m_adBg.activeSelf);
			Assert.Null(Message());
		}
	}

	// ----------------------------------------

	string[] Lines() { return Output.ToString().Split('\n').Select(l => l.TrimEnd('\r')).ToArray(); }

	/// <summary>
	/// Only whole lines equal to the argument are counted, so a line that merely contains it is not
	/// counted.
	/// </summary>
	int Count(string line) { return Lines().Count(l => l == line); }

	// An HTTP server on 127.0.0.1 at a free port: answers each POST with (status, body) for its path
	sealed class Server : IDisposable
	{
		readonly HttpListener m_listener = new HttpListener();
		public readonly string Url;
		/// <summary>
		/// The listener's thread appends to both lists under the lock on Bodies.
		/// </summary>
		public readonly List<string> Bodies = new List<string>(), Urls = new List<string>();

		public Server(Func<string, (int status, string body)> answer)
		{
			// An HttpListener prefix must end with a slash, and the same string is handed out as
			// the base that paths are appended to.
			Url = "http://127.0.0.1:" + UnusedPort() + "/";
			m_listener.Prefixes.Add(Url);
			m_listener.Start();
			// The accept loop runs on a pool thread so the test thread can keep stepping frames
			// while requests arrive.
			Task.Run(() =>
			{
				while (m_listener.IsListening)
				{
					HttpListenerContext c;
					// GetContext throws once Close has run, and the loop then returns and the
					// thread ends.
					try { c = m_listener.GetContext(); } catch (Exception) { return; }
					using (StreamReader r = new StreamReader(c.Request.InputStream)) lock (Bodies) Bodies.Add(r.ReadToEnd());
					// RawUrl keeps the query string so the t parameter can be checked, while the
					// answer is chosen by AbsolutePath, so /text?a=1 still matches /text.
					lock (Bodies) Urls.Add(c.Request.RawUrl);
					(int status, string body) a = answer(c.Request.Url.AbsolutePath);
					byte[] bytes = Encoding.UTF8.GetBytes(a.body);
					c.Response.StatusCode = a.status;
					c.Response.OutputStream.Write(bytes, 0, bytes.Length);
					// Closing the response finishes each reply, so the client's request can
					// complete.
					c.Response.Close();
				}
			});
		}

		public void Dispose() { m_listener.Close(); }
	}
}
