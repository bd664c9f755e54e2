// What several tests share: a fresh app on a private data folder, the stand-ins' output, and the few walks many
// tests start from (boot to the title, start a game). No test logic here.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GlobalData;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	// The stand-ins' lines (url, log, audio, scene) printed since the test began
	protected readonly StringWriter Output = new StringWriter();
	protected readonly string DataFolder;

	// Each test: its own empty data folder, a fresh engine with the main objects, BootScene pending (no frame run yet).
	// The own-ad banner server points at a closed port on this machine, so nothing ever looks up the studio's host.
	protected GameTest()
	{
		// Each test gets a fresh folder, so no save.bin or memo0.bin carries over from another
		// test.
		DataFolder = Path.Combine(Path.GetTempPath(), "Escape102Test-" + Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("ESCAPE102_DATA", DataFolder);
		Host.Output = Output;
		Escape102Host.RealTime = false;
		Escape102Host.Start();
		// Set after Start, once the banner object exists.
		Placeholders.Set(Escape102Host.Get<MyBanner>("MyBannerCanvas"), "m_serverUrl", "http://127.0.0.1:" + UnusedPort() + "/");
	}

	public virtual void Dispose()
	{
		Host.Output = Console.Out;
		// A short real-time pause before removing the folder. A file still held open makes the
		// delete throw, and that is ignored.
		Thread.Sleep(20);		// a save the last frame began opens its file on its own thread
		try { Directory.Delete(DataFolder, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
	}

	// A port on 127.0.0.1 that nothing listens on
	protected static int UnusedPort()
	{
		// Port 0 lets the system pick a free port. Stopping the listener leaves nothing answering
		// on it.
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	// A file in the game's save folder (save.bin, memo0.bin)
	protected static string SavedFile(string name) { return Path.Combine(Application.persistentDataPath, name); }

	// A saved file's bytes, or null while there is none
	protected static byte[] ReadSaved(string name)
	{
		try { return File.ReadAllBytes(SavedFile(name)); }
		catch (IOException) { return null; }
	}

	// save.bin as the game reads it, or null while there is none (or only its length: the writer sets that first)
	protected static SaveData Saved()
	{
		byte[] bin = ReadSaved("save.bin");
		// The writer sets the length first, so a file of the right size can still hold zeros.
		// Requiring version 1000 in the first int rejects it.
		return bin != null && bin.Length == SaveData.SaveDataByteSize() && SaveData.SetByteToInt(bin) == 1000 ? SaveData.SaveDataFromByte(bin) : null;
	}

	// The flag is set in save.bin
	protected static bool SavedFlag(FLAG_ID flag) { SaveData d = Saved(); return d != null && AliMain.GetBitArray(d.flag, (int)flag); }

	// Puts a save.bin on the phone (before the boot reads it)
	protected static void WriteSave(SaveData data) { File.WriteAllBytes(SavedFile("save.bin"), SaveData.SaveDataToByte(data)); }

	// Runs frames until the condition holds; fails the test when it does not within the time
	protected static void Until(Func<bool> condition, float seconds = 10f, string what = "condition")
	{
		Assert.True(Escape102Host.RunUntil(condition, seconds), what + " not reached in " + seconds + " s");
	}

	// Runs frames until done, where the game waits on its file threads or a socket: those keep real time, not frames,
	// so each frame also gives them a little of it. Fails the test after `seconds` on the clock.
	protected static void UntilIo(Func<bool> done, string what, float seconds = 10f)
	{
		Stopwatch clock = Stopwatch.StartNew();
		while (!done())
		{
			// Checked before each frame, so a condition that never holds fails after `seconds` on
			// the wall clock, not after a frame count.
			Assert.True(clock.Elapsed.TotalSeconds < seconds, what + " not reached in " + seconds + " s");
			Escape102Host.Frame();
			// Gives the file and socket threads real time between frames.
			Thread.Sleep(2);
		}
	}

	// A serialized field as the scene set it (private ones too)
	protected static T Field<T>(Component c, string field) { return (T)Placeholders.Get(c, field); }

	// The black mat is fully lifted (a fade-in is over)
	protected static bool FadedIn() { return Escape102Host.Get<Image>("BOMat").color.a <= 0f; }

	// The message window's text while it shows, else null
	protected static string Message()
	{
		PurposeWindow w = Escape102Host.Get<PurposeWindow>("PurposeWindow");
		// A hidden window means no message, so this returns null rather than leftover text.
		return Field<GameObject>(w, "m_window").activeSelf ? Field<Text>(w, "m_text").text : null;
	}

	// Boots (reading save.bin on a thread) and waits until the title has faded in and takes taps
	protected static void BootToTitle()
	{
		UntilIo(() => Escape102Host.SceneName == "TitleScene" && FadedIn(), "title");
		// One more frame after the fade ends, so the title takes taps.
		Escape102Host.Frame();
	}

	// From a fresh start: boots, sets the opening as seen plus the given flags, taps start and waits until the first
	// room (after memo0.bin is read) has faded in and takes taps
	protected static GameMainScene StartGame(params FLAG_ID[] flags)
	{
		BootToTitle();
		// Marks the opening as seen, so start leads straight to the first room.
		SetFlag(FLAG_ID.FLAG_ID_SCRIPT_001);
		foreach (FLAG_ID f in flags) SetFlag(f);
		Escape102Host.Tap("TitleScene", "OnStartClick");
		UntilIo(() => Escape102Host.SceneName == "GameMainScene" && FadedIn(), "game");
		Escape102Host.Frame();
		return Escape102Host.Get<GameMainScene>("GameMainScene");
	}
}
