/*
 * Lays out text with ruby annotations over a fixed set of Text lines and reveals it over time.
 * SetText splits the input on newlines, strips the "<ruby=...>" and "</ruby>" markers into
 * RubyData records, wraps each line by measured glyph positions into m_text, and balances
 * rich-text tags on every wrapped line. Update reveals one character per m_textTimer seconds,
 * consumes tags whole, and places ruby through DrawRuby once its base text is shown. OnClick
 * either finishes the visible page or scrolls the lines up. m_rubyText is indexed in step with
 * m_mainText.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class AliText : MonoBehaviour {
	// ÃÿΩƒ≤
	public Text[] m_mainText;
	// ≥“œÃﬂÃÿΩƒ≤
	public Text[] m_rubyText;

	// ±∞Ãﬁ
	class RubyData {
		/// <summary>
		/// line starts as the source-line index and is later replaced by the wrapped-line index in
		/// m_text. start and end become offsets relative to the wrapped line. startX ends as the
		/// left edge that centres the ruby over its base text.
		/// </summary>
		public string text;		// Æ“ïÇ´
		public int line;		// çsêî
		public int start;		// äJénà íu
		public int end;			// èIóπà íu
		public float startX;	// äJénà íuX
	};
	List<RubyData> m_rubyData = new List<RubyData>();
	

	// Text ÇÃRectTransfrom
	RectTransform m_rect;

	// ≥“œÃﬂÇÃRectTransfrom
	RectTransform m_rubyRect;

	// ïùÅiRectTransfromóp
	float m_width;

	// ÃÿΩƒ≤Ä›Ωƒ
	List<string> m_text;
	/// <summary>
	/// Stack of tags opened so far in the line being typed.
	/// </summary>
	List<string> m_richText;

	// ≥“œÃﬂÇÃãÛîíïùÅiRectTransfromóp
	float m_rubySpaceWidth;

	// ÃÿΩƒ≤Æª∞ﬁ≤‘Æ
	float m_textTimer = 0.05f;

	// ÃÿΩƒ≤Æª∞ﬁåvë™ïﬂ
	float m_timer;

	// ÃÿΩƒ≤çsêî
	int m_drawLine;
	/// <summary>
	/// Index of the Text slot being written. m_drawLine indexes m_text, and the two differ after
	/// OnClick scrolls.
	/// </summary>
	int m_writeLine;
	// ÃÿΩƒ≤Ãﬂ◊∏¿ﬁ”∞Ωƒ
	int m_drawCount;

	// ≥“œÃﬂ
	int m_drawRuby;

	/// <summary>
	/// Seconds per revealed character.
	/// </summary>
	public void SetTextTime(float t) {
		m_textTimer = t;
	}

	void Start () {
		Init();
	}

	// èâä˙âª
	public void Init() {
		// Runs once; m_rect doubles as the done flag.
		if (m_rect == null) {
			m_rect = m_mainText[0].GetComponent<RectTransform>();
			m_rubyRect = m_rubyText[0].GetComponent<RectTransform>();

			// ê^ÇÒíÜãÒóß
			m_width = m_rect.rect.width;

			TextGenerator gen = new TextGenerator();
			// The gap between the cursors of two spaces is one space's advance. DrawRuby pads with
			// spaces of that width.
			gen.Populate("  " , m_rubyText[0].GetGenerationSettings(m_rubyRect.sizeDelta));
			UICharInfo[] ch = gen.GetCharactersArray();
			m_rubySpaceWidth = ch[1].cursorPos.x - ch[0].cursorPos.x;
		}
	}

	// ÃÿΩƒ≤Çê›íËÇ∑ÇÈ
	public void SetText(string text) {
		// SetText can run before Start, so Init runs first.
		Init();
		TextGenerator gen = new TextGenerator();

		// â¸çs
		List<string> textLine = new List<string>();
		int pos = 0;
		// Splitting "a\nb" gives "a" and "b". A trailing newline adds an empty final line.
		for (;;) {
			int line = text.IndexOf("\n", pos);
			if (line < 0) {
				textLine.Add(text.Substring(pos));
				break;
			}
			textLine.Add(text.Substring(pos, line - pos));
			pos = line + 1;
		}

		// ≥“œÃﬂÇÃêÿÇËèoÇµ
		m_rubyData = new List<RubyData>();
		for (int i = 0; i<textLine.Count; i++) {
			pos = 0;
			for (;;) {
				// Searching from the line start works because each marker found is removed from
				// the line.
				int ruby = textLine[i].IndexOf("<ruby=");
				if (ruby < 0) {
					break;
				}
				int end = textLine[i].IndexOf(">", ruby);
				if (end < 0) {
					break;
				}

				RubyData rubyData = new RubyData();
				rubyData.line = i;
				// For "ab<ruby=xy>cd</ruby>e", text becomes "xy", start becomes 2, end becomes 4,
				// and the line becomes "abcde". Without a closing tag, the ruby runs to the line
				// end.
				rubyData.text = textLine[i].Substring(ruby + 6, end - ruby- 6);
				textLine[i] = textLine[i].Remove(ruby, end - ruby + 1);
				rubyData.start = ruby;

				end = textLine[i].IndexOf("</ruby>");
				if (end < 0) {
					rubyData.end = textLine[i].Length;
				} else {
					rubyData.end = end;
					textLine[i] = textLine[i].Remove(end, 7);
				}
				m_rubyData.Add(rubyData);
			}
		}

		// ÃÿΩƒ≤ÇÃêÿÇËèoÇµ
		m_text = new List<string>();
		int rubyCount = 0;
		for (int i = 0; i < textLine.Count; i++) {
			m_mainText[0].text = textLine[i];

			gen.Populate(textLine[i] , m_mainText[0].GetGenerationSettings(m_rect.sizeDelta));
			UICharInfo[] ch = gen.GetCharactersArray();

			float line = 0f;
			pos = 0;
			for (int j = 0; j<ch.Length; j++) {
				// pixel is glyph j's right edge plus half the rect width. line holds the same
				// measure at the start of the current wrapped line, so a difference above m_width
				// wraps before j.
				float pixel = ch[j].cursorPos.x + ch[j].charWidth + m_width / 2;
				if ((pixel - line) > m_width) {
					if (j < textLine[i].Length) {
						// An overflowing full stop or comma stays on the current line, so a
						// wrapped line does not begin with it.
						if (textLine[i][j] == '\u3002' ||
						    textLine[i][j] == '\u3001' ||
						    textLine[i][j] == '\uFF0C' ||
						    textLine[i][j] == ',') {
							j++;
						}
					}
					m_text.Add(textLine[i].Substring(pos , j - pos));
					line = ch[j].cursorPos.x + m_width / 2f;
					pos = j;
				}

				// Ruby records are in source order, and rubyCount points at the next one to place.
				if (m_rubyData.Count > rubyCount &&
				    m_rubyData[rubyCount].line == i &&
				    m_rubyData[rubyCount].start == j) {
					// ≥“œÃﬂµ®¿ﬁØ∏ƒ∞ÃﬂXì˙¿›íË
					m_rubyData[rubyCount].line = m_text.Count;
					m_rubyData[rubyCount].startX = ch[j].cursorPos.x + m_width / 2f - line;
					int en = m_rubyData[rubyCount].end;
					// Limits end to the last glyph.
					if (en >= ch.Length - 1) {
						en = (ch.Length - 1);
					}
					float wd = ch[en].cursorPos.x - ch[j].cursorPos.x;
					if (m_rubyData[rubyCount].startX + wd > m_width) {
						wd = m_width - m_rubyData[rubyCount].startX;
					}

					m_rubyData[rubyCount].start -= pos;
					m_rubyData[rubyCount].end -= pos;

					// é¿ç€ÇÃí∑Ç≥Ç©ÇÁÉsÉÅ
					TextGenerator gen2 = new TextGenerator();
					string s = m_rubyData[rubyCount].text;

					gen2.Populate(s, m_rubyText[0].GetGenerationSettings(m_rubyRect.sizeDelta));
					UICharInfo[] ch2 = gen2.GetCharactersArray();
					float rubyWidth = ch2[ch2.Length - 1].cursorPos.x + ch2[ch2.Length - 1].charWidth - ch2[0].cursorPos.x;

					// Centres the ruby over its base. A base at 100 that is 40 wide, with ruby 30
					// wide, gives 100 + 20 - 15 = 105.
					m_rubyData[rubyCount].startX = (m_rubyData[rubyCount].startX + wd / 2.0f) - (rubyWidth / 2.0f);

					rubyCount++;
				}
			}

			m_text.Add(textLine[i].Substring(pos));
		}

		// ÀŸÿ∞›∞
		List<string> rich = new List<string>();
		for (int i = 0; i<m_text.Count; i++) {
			pos = 0;
			// Reopens the tags still open from the previous wrapped line, outermost first. pos
			// skips them so they are not pushed again.
			for (int j = rich.Count - 1; j >= 0; j--) {
				m_text[i] = rich[j] + m_text[i];
				pos += rich[j].Length;
			}

			for (;;) {
				int start = m_text[i].IndexOf("<", pos);
				if (start < 0) {
					break;
				}
				int end = m_text[i].IndexOf("/", start);
				// A '<' followed directly by '/' is a closing tag and pops the innermost open tag.
				if (end == start + 1) {
					if (rich.Count > 0) {
						rich.RemoveAt(rich.Count - 1);
					}
					pos = start + 1;
				} else {
					end = m_text[i].IndexOf(">", start);
					if (end < 0) {
						break;
					}
					rich.Add(m_text[i].Substring(start, end - start + 1));
					pos = end;
				}
			}
			// Closes the open tags innermost-first, so each wrapped line is balanced on its own.
			for (int j = rich.Count - 1; j >= 0; j--) {
				m_text[i] = m_text[i] + GetRichEndString(rich[j]);
			}
		}

		// èâä˙âª
		ClearText();
		m_richText = new List<string>();
		m_drawLine = 0;
		m_writeLine = 0;
		m_timer = 0f;
		m_drawRuby = 0;
		m_drawCount = 0;
	}

	// ïùÇ©ÇÁÇ•ÇÈÇ∆éwíËÇÃîzóÒÇ…ÉeÉLÉXÉgÇ™í‚é~Ç∑ÇÈ
	public void ClearText() {
		for (int i = 0; i<m_mainText.Length; i++) {
			m_mainText[i].text = string.Empty;
			m_rubyText[i].text = string.Empty;
		}
	}

	// ÈÖÉbÉvÇÃèIóπÇìæÇÈ
	public string GetRichEndString(string rich) {
		// "<color=red>" is cut to "<color>" and returns "</color>". "<b>" returns "</b>".
		int pos = rich.IndexOf("=");
		if (pos >= 0) {
			rich = rich.Remove(pos , rich.Length - pos - 1);
		}
		return "</" + rich.Substring(1);
	}

	// I—¹ŠmFi’Êèíâπ”ö÷Ë—§ﬂÀßÿ√Ë—∞Ë
	public bool IsEnd() {
		if (m_drawLine >= m_text.Count) {
			return true;
		}
		return false;
	}

	// ÃÿΩƒ≤Ç∞å¿äE…ïù¡›ˆ…´¨≠∞Ø
	public bool OnClick() {
		if (m_drawLine >= m_text.Count) {
			// èIóπÇµÇƒÇ¢ÇÍÇŒÉNÉäÉbÉNèIóπ
			return true;
		}

		// When every slot is full, each line and its ruby move up one slot, and the freed last
		// slot receives the next line.
		if (m_writeLine >= m_mainText.Length) {
			for (int i = 0; i < m_mainText.Length - 1; i++) {
				m_mainText[i].text = m_mainText[i + 1].text;
				m_rubyText[i].text = m_rubyText[i + 1].text;
			}
			m_mainText[m_mainText.Length - 1].text = string.Empty;
			m_rubyText[m_rubyText.Length - 1].text = string.Empty;
			m_timer = 0f;
			m_drawCount = 0;
			m_writeLine--;
		} else {
			// ﬁ“∞∏¿ﬁ–›∏ÿÇµÇƒÇ›ÇÈ
			m_timer = 10000f;
		}
		return false;
	}

	// ≥“œÃﬂÇÃï`âÊ
	public void DrawRuby(int no) {
		string ruby = m_rubyText[m_writeLine].text;

		TextGenerator gen = new TextGenerator();
		gen.Populate(ruby, m_rubyText[0].GetGenerationSettings(m_rubyRect.sizeDelta));
		UICharInfo[] ch = gen.GetCharactersArray();
		float rubyWidth = ch[ch.Length - 1].cursorPos.x + ch[ch.Length - 1].charWidth - ch[0].cursorPos.x;

		// Pads with whole spaces up to startX. With startX 105, existing ruby width 40 and space
		// width 10, six spaces are added.
		int space =	(int)((m_rubyData[no].startX - rubyWidth) / m_rubySpaceWidth);
		for (int i = 0; i<space; i++) {
			ruby += " ";
		}
		ruby += m_rubyData[no].text;
		m_rubyText[m_writeLine].text = ruby;
	}

	//------------------------------------------
	// çXêV

	void Update () {
		if (m_text == null) {
			// äÓñ{ìIÇ…Ç±Ç±ÇÕí ¯èÛãµÇ≈Ç∑
			// è¡Ç≥Ç»Ç¢îªíf
			return;
		}
		// ÇRçsà»è„ÇÕÃÿΩƒ≤Ç∆åqà¿Ÿˆ√∞›≈≤¡›ÇπÇ⁄
		// â∫ÇÃçsÇ…óàÇƒÇµÇ‹Ç§
		if (m_drawLine < m_text.Count && m_writeLine < m_mainText.Length) {
			m_timer += Time.deltaTime;

			// 1ÉtÉåÅ[ÉÄÇ…ï°êîï∂éö
			// ÇæÇ¶Ç≈è«Ãﬂ›(¯˝ÇªÇ§)
			bool draw = false;
			// Spends the timer in m_textTimer steps. With a step of 0.05 and a 0.16 s frame, three
			// characters appear and 0.01 s carries over.
			while (m_timer > m_textTimer) {
				// A finished line is written whole, its remaining ruby is drawn, and the loop
				// moves to the next line without spending time.
				if (m_drawCount >= m_text[m_drawLine].Length) {
					// éÊìæçœÇ›

					m_mainText[m_writeLine].text = m_text[m_drawLine];
					m_richText.Clear();

					// ì‡Ç…≥“œÃﬂÇÉZÉbÉgéÊìæ
					draw = false;
					while (m_drawRuby < m_rubyData.Count) {
						if (m_rubyData[m_drawRuby].line == m_drawLine) {
							DrawRuby(m_drawRuby);
						} else {
							break;
						}
						m_drawRuby++;
					}

					m_drawLine++;
					m_writeLine++;
					if (m_drawLine >= m_text.Count) {
						// Ø∏±
						break;
					}
					if (m_writeLine >= m_mainText.Length) {
						// ëSçsïœçX
						break;
					}
					m_drawCount = 0;
				} else {
					// É^ÉOè¡∏ﬁº›ÿÇ™ïKóv(Ãﬂ…Ë—§ﬂÀßÿ√Ë—∞Ë)
					char moji = m_text[m_drawLine][m_drawCount];
					// Tags cost no time: an opening tag is pushed and a closing tag is popped.
					if (moji == '<') {
						int tag = m_text[m_drawLine].IndexOf(">" , m_drawCount);
						if (tag >= 0) {
							if (m_text[m_drawLine][m_drawCount + 1] == '/') {
								// ä‘∑«√ÿ
								if (m_richText.Count > 0) {
									m_richText.RemoveAt(m_richText.Count - 1);
									m_drawCount = tag + 1;
									continue;
								}
							} else {
								m_richText.Add(m_text[m_drawLine].Substring(m_drawCount , tag - m_drawCount + 1));
								m_drawCount = tag + 1;
								// É^ÉOèàóùÇÕÇ–Ç∆™≤◊1ÉtÉåÅ[ÉÄÇ≈ÇPÉçÉÅÉ}Ç≈•é◊Ãﬂ›Ç“çsÇ§
								continue;
							}
						}
					}

					m_drawCount++;

					// ≥“œÃﬂÇÃÉZÉbÉgéÊìæÇ™¿–±
					while (m_drawRuby < m_rubyData.Count) {
						if (m_rubyData[m_drawRuby].line == m_drawLine &&
						    m_rubyData[m_drawRuby].end <= m_drawCount) {
							DrawRuby(m_drawRuby);
						} else {
							break;
						}
						m_drawRuby++;
					}

					draw = true;
					m_timer -= m_textTimer;
				}
			}

			// 1ÉtÉåÅ[ÉÄÇ…ïúêîï∂éöçsÇ§è◊çá
			if (draw) {
				// Closes the tags still open so the partial string renders correctly.
				string str = m_text[m_drawLine].Substring(0, m_drawCount);
				for (int i = 0; i < m_richText.Count; i++) {
					str += GetRichEndString(m_richText[i]);
				}
				m_mainText[m_writeLine].text = str;
			}
		}
	}
}
