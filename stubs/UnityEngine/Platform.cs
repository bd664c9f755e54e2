// Stand-in for the Unity engine's view of the phone: Application (data folders, language, the browser), Debug,
// Screen (the game's 540 x 960 design size), QualitySettings, Camera, and AndroidJavaObject (no Java VM here).
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
		Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean,
		Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish,
		Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
	}

	public static class Application
	{
		// Real folders, made on first use: under $ESCAPE102_DATA when set (tests), else under the temp folder.
		static string Folder(string leaf)
		{
			string root = Environment.GetEnvironmentVariable("ESCAPE102_DATA");
			if (string.IsNullOrEmpty(root)) root = Path.Combine(Path.GetTempPath(), "Escape102");
			string path = Path.Combine(root, leaf);
			Directory.CreateDirectory(path);
			return path;
		}

		public static string persistentDataPath { get { return Folder("persistent"); } }
		public static string temporaryCachePath { get { return Folder("cache"); } }

		// The stand-in phone speaks the two languages the shipped string table holds.
		public static SystemLanguage systemLanguage
		{
			get { return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ja" ? SystemLanguage.Japanese : SystemLanguage.English; }
		}

		// Stand-in for the phone's browser.
		public static void OpenURL(string url) { Host.Print("url " + url); }
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Print("log " + message); }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed here; Unity reports the device's actual resolution.
		/// </summary>
		public static int width { get { return 540; } }
		public static int height { get { return 960; } }
	}

	public static class QualitySettings
	{
		public static int vSyncCount { get; set; }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5f;
	}

	public class AndroidJavaObject : IDisposable
	{
		public void Dispose()
		{
		}

		public AndroidJavaObject(string className, params object[] args)
		{
			throw new InvalidOperationException("AndroidJavaObject " + className + ": there is no Java VM here");
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			throw new InvalidOperationException("AndroidJavaObject." + methodName + ": there is no Java VM here");
		}
	}
}
