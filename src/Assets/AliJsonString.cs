/*
 * Builds an id-to-text list for the current language from a table that AliJsonFile loads. IsInit
 * must be polled until it returns true before GetStringData can find anything. It takes the column
 * named by AliLanguage and falls back to the EN column when that column is missing.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/* format
    [
        [
            id,
			JA,
			EN,
			KO,.........
        ],
        [
            "id1":"日本語1",
            "id1":"英語1",
            "id1":"韓国語1",........
        ],
        [
            "id2":"日本語2",
            "id2":"英語2",
            "id2":"韓国語2",........
		],
		.......
	]
*/

public class AliJsonString : AliJsonFile
{
	private bool m_initEnd = false;

	protected List<StringData> m_stringData = new List<StringData>();
	private AliJsonStringIndexCheck m_func = null;

	public class StringData {
		public System.Object id;
		public string data;

		public StringData(System.Object _id,string _data) {
			id = _id;
			data = _data;
		}
	}

	public AliJsonString(string fileName,AliJsonStringIndexCheck func = null) : base(fileName) {
		m_func = func;
	}

	public bool IsInit() {
		if(!m_initEnd) {
			if(IsReadEnd()) {
				var ids = GetIdArray();

				var langName = AliLanguage.GetLanguageName();

				var datas = GetDataArray(langName) ?? GetDataArray(AliLanguage.name[(int)AliLanguage.ALI_LANGUAGE.ALI_LANGUAGE_EN]);

				m_initEnd = true;

				// datas is checked before ids.Length, so a failed load leaves the list empty
				// instead of throwing. Initialisation is marked done in either case.
				for (int i = 0; datas != null && i < ids.Length; i++) {
					if(m_func == null || m_func(ids,datas,i) == false) {
						m_stringData.Add(new StringData(ids[i],datas[i]));
					}
				}
			}
			else {
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// Linear search: the first matching id wins, and a missing id gives an empty string.
	/// </summary>
	public string GetStringData(string id) {
		for(int i = 0;i < m_stringData.Count;i++) {
			if((string)m_stringData[i].id == id) {
				return m_stringData[i].data;
			}
		}

		return string.Empty;
	}
}
