// Stand-in for Unity's text layout (TextGenerator, TextGenerationSettings, UICharInfo): a monospace layout, no font.
// Each character is fontSize wide, or half of it for ASCII; rich-text tags (<b>, <color=..>, ...) are zero wide.
// As with horizontalOverflow = Overflow, a line only breaks at '\n' (AliText splits long lines itself by the widths).
// Positions are relative to the rect's centre, as Unity gives them: the first line starts at
// (-extents.x / 2, extents.y / 2) and lines go down by fontSize.
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace UnityEngine
{
	public struct TextGenerationSettings
	{
		public int fontSize;
		public Vector2 generationExtents;
		public bool richText;
	}

	public struct UICharInfo
	{
		public Vector2 cursorPos;
		public float charWidth;
	}

	public class TextGenerator
	{
		static readonly Regex s_tag = new Regex(@"\G</?(b|i|color|size|material|quad)(=[^>]*)?>");
		UICharInfo[] m_chars = new UICharInfo[0];

		// One entry per character plus one at the end
		public bool Populate(string str, TextGenerationSettings settings)
		{
			if (str == null) str = string.Empty;
			float size = settings.fontSize;
			float left = -settings.generationExtents.x / 2f;
			Vector2 pos = new Vector2();
			pos.x = left;
			pos.y = settings.generationExtents.y / 2f;
			List<UICharInfo> list = new List<UICharInfo>(str.Length + 1);
			int tagEnd = 0;
			for (int i = 0; i < str.Length; i++) {
				if (i >= tagEnd && settings.richText && str[i] == '<') {
					Match m = s_tag.Match(str, i);
					if (m.Success) tagEnd = i + m.Length;
				}
				char c = str[i];
				float w = (i < tagEnd || c == '\n') ? 0f : (c < 0x80 ? size / 2f : size);
				UICharInfo info = new UICharInfo();
				info.cursorPos = pos;
				info.charWidth = w;
				list.Add(info);
				if (c == '\n') {
					pos.x = left;
					pos.y -= size;
				} else {
					pos.x += w;
				}
			}
			UICharInfo last = new UICharInfo();
			last.cursorPos = pos;
			list.Add(last);
			m_chars = list.ToArray();
			return true;
		}

		public UICharInfo[] GetCharactersArray()
		{
			return (UICharInfo[])m_chars.Clone();
		}
	}
}
