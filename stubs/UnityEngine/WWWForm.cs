// Stand-in for the Unity engine: WWWForm, the fields of a form post; `data` is their
// application/x-www-form-urlencoded body, which the UnityWebRequest stand-in sends.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public class WWWForm
	{
		readonly List<string> m_fields = new List<string>();

		public void AddField(string fieldName, string value)
		{
			m_fields.Add(Uri.EscapeDataString(fieldName) + "=" + Uri.EscapeDataString(value ?? ""));
		}

		public byte[] data { get { return Encoding.UTF8.GetBytes(string.Join("&", m_fields)); } }
	}
}
