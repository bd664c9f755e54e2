/*
 * Loads a JSON text asset through Addressables and answers lookups in a table. The first row holds
 * the column keys, and every other row starts with an id. Loading starts in the constructor and
 * runs asynchronously; IsReadEnd turns true when the callback finishes. The lookups return empty
 * or null while m_data is null, which holds before the load completes and after a failed parse.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AddressableAssets;
using MiniJSON;

/// <summary>
/// Filter used by AliJsonString: returning true drops the entry at index from the id and text
/// arrays.
/// </summary>
public delegate bool AliJsonStringIndexCheck(string[] ids,string[] datas,int index);

public class AliJsonFile
{
	private bool m_end = false;
	protected IList m_data = null;

	public AliJsonFile(string fileName) {
		m_end = false;

		Addressables.LoadAsset<TextAsset>(fileName).Completed += (op) =>
		{
			try {
				// A top-level JSON value that is not an array makes the 'as' cast give null, the
				// same result as a parse exception.
				m_data = Json.Deserialize(op.Result.text) as IList;
			}
			catch(Exception) {
				m_data = null;
			}
			// The handle is released right after parsing, because only the parsed lists are kept.
			Addressables.Release(op);

			m_end = true;
		};
	}

	public bool IsReadEnd() {
		return m_end;
	}
	
	/// <summary>
	/// Example: with rows [["id","JA","EN"],["title","a","b"]], GetDataOne("EN","title") finds
	/// column 2, then the row whose first cell is "title", and returns "b". An unknown key or id
	/// gives an empty string.
	/// </summary>
	public string GetDataOne(string key,string id)
    {
        if(m_data != null) {
			IList keys = (IList)m_data[0];
            for(int y = 1; y < keys.Count;y++ ) {
                if((string)keys[y] == key) {
					for(int i = 1; i < m_data.Count;i++) {
                        keys = (IList)m_data[i];
                        if((string)keys[0] == id) {
                            return (string)keys[y];
                        }
                    }
                    break;
                }
            }
		}
		return string.Empty;
	}

	public string[] GetKeyArray() {
        if(m_data != null) {
			IList keys = (IList)m_data[0];
			// Column 0 of the header is the id column and is skipped, so key i sits at array index
			// i - 1.
			var array = new string[keys.Count - 1];
			for(int i = 1;i < keys.Count;i++) {
				 array[i - 1] = (string)keys[i];
			}
			return array;
		}
		return null;
	}

	public string[] GetIdArray() {
        if(m_data != null) {
			var array = new string[m_data.Count - 1];
			for(int i = 1;i < m_data.Count;i++) {
				IList datas = (IList)m_data[i];
				 array[i - 1] = (string)datas[0];
			}
			return array;
		}
		return null;
	}

	public string[] GetDataArray(string key) {
        if(m_data != null) {
			IList keys = (IList)m_data[0];
            for(int y = 1; y < keys.Count;y++ ) {
                if((string)keys[y] == key) {
					var array = new string[m_data.Count - 1];
					for(int i = 1; i < m_data.Count;i++) {
                        keys = (IList)m_data[i];
						array[i - 1] = (string)keys[y];
                    }
					
					return array;
                }
            }
		}
		return null;
	}
}
