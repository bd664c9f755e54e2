/*
 * Chooses the app language once, when the class is first used. It maps that language to a short
 * code that serves as a column key in localised string tables. SetLanguage asks an Android Java
 * class first and falls back to Unity's system language. GetLanguageName turns the stored value
 * into a code, with English as the default.
 */
using System;
using UnityEngine;

public class AliLanguage
{
    /// <summary>
    /// Values are indexes into name, so the enum order and the array order must stay identical; for
    /// example, ALI_LANGUAGE_EN is index 37 and maps to "EN".
    /// </summary>
    public enum ALI_LANGUAGE
    {
        ALI_LANGUAGE_JA = 0,
        ALI_LANGUAGE_AF,
        ALI_LANGUAGE_AM,
        ALI_LANGUAGE_IT,
        ALI_LANGUAGE_ID_IN,
        ALI_LANGUAGE_UK,
        ALI_LANGUAGE_ET,
        ALI_LANGUAGE_NL,
        ALI_LANGUAGE_CA,
        ALI_LANGUAGE_EL,
        ALI_LANGUAGE_HR,
        ALI_LANGUAGE_SV,
        ALI_LANGUAGE_ZU,
        ALI_LANGUAGE_ES,
        ALI_LANGUAGE_SK,
        ALI_LANGUAGE_SL,
        ALI_LANGUAGE_SW,
        ALI_LANGUAGE_SR,
        ALI_LANGUAGE_TH,
        ALI_LANGUAGE_CS,
        ALI_LANGUAGE_DA,
        ALI_LANGUAGE_DE,
        ALI_LANGUAGE_TR,
        ALI_LANGUAGE_NO,
        ALI_LANGUAGE_HU,
        ALI_LANGUAGE_HI,
        ALI_LANGUAGE_FIL,
        ALI_LANGUAGE_FI,
        ALI_LANGUAGE_FR,
        ALI_LANGUAGE_BG,
        ALI_LANGUAGE_PL,
        ALI_LANGUAGE_PT,
        ALI_LANGUAGE_MS,
        ALI_LANGUAGE_LV,
        ALI_LANGUAGE_LT,
        ALI_LANGUAGE_RO,
        ALI_LANGUAGE_RU,
        ALI_LANGUAGE_EN,
        ALI_LANGUAGE_KO,
        ALI_LANGUAGE_ZH1,
        ALI_LANGUAGE_ZH2,
        ALI_LANGUAGE_AR,
    };

	/// <summary>
	/// These codes are matched against the header cells of the string tables that AliJsonString
	/// reads.
	/// </summary>
	public static readonly string[] name = {
		// JAPANESE,
		"JA",

		// AFRIKAANS,
		"AF",

		// AMHARIC,
		"AM",

		// ITALIAN,
		"IT",

		// INDONESIAN,
		"ID_IN",

		// UKRAINIAN,
		"UK",

		// ESTONIAN,
		"ET",

		// DUTCH,
		"NL",

		// CATALAN,
		"CA",

		// GREEK,
		"EL",

		// CROATIAN,
		"HR",

		// SWEDISH,
		"SV",

		// ZULU,
		"ZU",

		// SPANISH,
		"ES",

		// SLOVAK,
		"SK",

		// SLOVENIAN,
		"SL",

		// SWAHILI,
		"SW",

		// SERBIAN,
		"SR",

		// THAI,
		"TH",

		// CZECH,
		"CS",

		// DANISH,
		"DA",

		// GERMAN,
		"DE",

		// TURKISH,
		"TR",

		// NORWEGIAN,
		"NO",

		// HUNGARIAN,
		"HU",

		// HINDI,
		"HI",

		// FILIPINO
		"FIL",

		// FINNISH
		"FI",

		// FRENCH
		"FR",

		// BULGARIAN
		"BG",

		// POLISH
		"PL",

		// PORTUGUESE
		"PT",

		// MALAY
		"MS",

		// LATVIAN
		"LV",

		// LITHUANIAN
		"LT",

		// ROMANIAN
		"RO",

		// RUSSIAN
		"RU",

		// ENGLISH
		"EN",

		// KOREAN,
		"KO",

		// CHINESE_TRADITIONAL,
		"ZH1",

		// CHINESE_SIMPLIFIED,
		"ZH2",

		// ARABIC,
		"AR",
	};
	
	/// <summary>
	/// Set by a static field initializer, so the Java call runs on the first access to AliLanguage.
	/// Assigning the field later changes the code that GetLanguageName returns.
	/// </summary>
	public static ALI_LANGUAGE g_lang = SetLanguage();

	public static string GetLanguageName() {
		// SetLanguage passes on any non-negative number from the Java side. A value past the
		// table, such as 50, falls back to EN here.
		if ((int)g_lang < 0 || (int)g_lang >= name.Length) {
			return name[(int)ALI_LANGUAGE.ALI_LANGUAGE_EN];
		}

		return name[(int)g_lang];
	}

	public static ALI_LANGUAGE SetLanguage() {
		try {
			using AndroidJavaObject clazz = new AndroidJavaObject("com.ValtaNor.language.languagelibrary.LanguageClass");
			if(clazz != null) {
				int value = clazz.CallStatic<int>("GetLanguage");
				// A negative result leaves the choice to Unity's system language.
				if(value >= 0) {
					// Filipino from the Java side is stored as English, so SetLanguage never
					// yields FIL.
					if(value == (int)ALI_LANGUAGE.ALI_LANGUAGE_FIL) {
						return ALI_LANGUAGE.ALI_LANGUAGE_EN;
					}
					return (ALI_LANGUAGE)value;
				}
			}
		}
		catch(Exception) {
		}

		// Languages without a case here reach EN. The AM, ZU, SW, SR, HI and MS codes can
		// therefore come only from the Java result.
		switch(Application.systemLanguage) {
			case SystemLanguage.Afrikaans: return ALI_LANGUAGE.ALI_LANGUAGE_AF;
			case SystemLanguage.Italian: return ALI_LANGUAGE.ALI_LANGUAGE_IT;
			case SystemLanguage.Indonesian: return ALI_LANGUAGE.ALI_LANGUAGE_ID_IN;
			case SystemLanguage.Ukrainian: return ALI_LANGUAGE.ALI_LANGUAGE_UK;
			case SystemLanguage.Estonian: return ALI_LANGUAGE.ALI_LANGUAGE_ET;
			case SystemLanguage.Dutch: return ALI_LANGUAGE.ALI_LANGUAGE_NL;
			case SystemLanguage.Catalan: return ALI_LANGUAGE.ALI_LANGUAGE_CA;
			case SystemLanguage.Greek: return ALI_LANGUAGE.ALI_LANGUAGE_EL;
			// SerboCroatian maps to the Croatian code.
			case SystemLanguage.SerboCroatian: return ALI_LANGUAGE.ALI_LANGUAGE_HR;
			case SystemLanguage.Swedish: return ALI_LANGUAGE.ALI_LANGUAGE_SV;
			case SystemLanguage.Spanish: return ALI_LANGUAGE.ALI_LANGUAGE_ES;
			case SystemLanguage.Slovak: return ALI_LANGUAGE.ALI_LANGUAGE_SK;
			case SystemLanguage.Slovenian: return ALI_LANGUAGE.ALI_LANGUAGE_SL;
			case SystemLanguage.Thai: return ALI_LANGUAGE.ALI_LANGUAGE_TH;
			case SystemLanguage.Czech: return ALI_LANGUAGE.ALI_LANGUAGE_CS;
			case SystemLanguage.Danish: return ALI_LANGUAGE.ALI_LANGUAGE_DA;
			case SystemLanguage.German: return ALI_LANGUAGE.ALI_LANGUAGE_DE;
			case SystemLanguage.Turkish: return ALI_LANGUAGE.ALI_LANGUAGE_TR;
			case SystemLanguage.Norwegian: return ALI_LANGUAGE.ALI_LANGUAGE_NO;
			case SystemLanguage.Hungarian: return ALI_LANGUAGE.ALI_LANGUAGE_HU;
			case SystemLanguage.Finnish: return ALI_LANGUAGE.ALI_LANGUAGE_FI;
			case SystemLanguage.French: return ALI_LANGUAGE.ALI_LANGUAGE_FR;
			case SystemLanguage.Bulgarian: return ALI_LANGUAGE.ALI_LANGUAGE_BG;
			case SystemLanguage.Polish: return ALI_LANGUAGE.ALI_LANGUAGE_PL;
			case SystemLanguage.Portuguese: return ALI_LANGUAGE.ALI_LANGUAGE_PT;
			case SystemLanguage.Latvian: return ALI_LANGUAGE.ALI_LANGUAGE_LV;
			case SystemLanguage.Lithuanian: return ALI_LANGUAGE.ALI_LANGUAGE_LT;
			case SystemLanguage.Romanian: return ALI_LANGUAGE.ALI_LANGUAGE_RO;
			case SystemLanguage.Russian: return ALI_LANGUAGE.ALI_LANGUAGE_RU;
			case SystemLanguage.English: return ALI_LANGUAGE.ALI_LANGUAGE_EN;
			case SystemLanguage.Korean: return ALI_LANGUAGE.ALI_LANGUAGE_KO;
			case SystemLanguage.ChineseTraditional: return ALI_LANGUAGE.ALI_LANGUAGE_ZH1;
			// Both the generic and the simplified Chinese values map to ZH2.
			case SystemLanguage.Chinese:
			case SystemLanguage.ChineseSimplified: return ALI_LANGUAGE.ALI_LANGUAGE_ZH2;
			case SystemLanguage.Arabic: return ALI_LANGUAGE.ALI_LANGUAGE_AR;
			case SystemLanguage.Japanese: return ALI_LANGUAGE.ALI_LANGUAGE_JA;

			default: return ALI_LANGUAGE.ALI_LANGUAGE_EN;
		};
	}

};
