/*
 * Sends one POST request at a time through a coroutine and keeps its outcome in fields for
 * polling. HttpRequest adds a timestamp parameter, stores the form and mode flags, and starts
 * SendHttp. SendHttp sets an error number and then keeps raw bytes, plain text or parsed JSON,
 * depending on the flags. Callers poll IsEnd, then read GetErrorNo and the getter that matches the
 * mode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Must be attached to a GameObject, since StartCoroutine needs a MonoBehaviour to run the
/// coroutine.
/// </summary>
public class AliHttp : MonoBehaviour
{
    public const string HTTP_SERVER_URL = "https://app-server.example/";
    public const string HTTP_DEBUG_SERVER_URL = "http://192.168.2.103/";


    private bool m_isEnd = false;
    private bool m_isBinary = false;
    private bool m_isJson = false;

    private string m_url = null;

    private WWWForm m_post = null;

    /// <summary>
    /// These result fields are not cleared between requests, so a getter for a different mode can
    /// return data from an earlier request.
    /// </summary>
    private byte[] m_result_byte = null;
    private string m_result_text = null;
    private System.Object m_result_data = null;
    private ALI_RESULT_ERROR_NO m_errNo = ALI_RESULT_ERROR_NO.RESULT_ERROR_NO_NON;

    public class AliPostData
    {
        public string name;
        public string value;

        public AliPostData(string _name, string _value)
        {
            name = _name;
            value = _value;
        }
    }

    public AliHttp()
    {
    }

    public void HttpRequest(string url, WWWForm postData, bool isJson = true, bool isBinary = false, DownloadHandlerScript handler = null)
    {
        DateTime dt = DateTime.Now;

        // Example: a URL that already contains '?' gets '&t=' plus DateTime.ToBinary of the
        // current local time; any other URL gets '?t='. The value makes each request URL distinct.
        if(url.LastIndexOf("?") >= 0) {
            url += "&t=" + dt.ToBinary();
        }
        else {
            url += "?t=" + dt.ToBinary();
        }

        m_post = postData;

        m_url = url;

        m_isJson = isJson;

        m_isBinary = isBinary;

        m_isEnd = false;

        StartCoroutine(SendHttp(handler));
    }

    public bool IsEnd()
    {
        return m_isEnd;
    }

    public byte[] GetResultByte()
    {
        return m_result_byte;
    }

    public string GetResultText()
    {
        return m_result_text;
    }

    /*
     * json文字列をDictionary<string, object>に変換したデータを取得する。
     */
    public System.Object GetResultData()
    {
        return m_result_data;
    }

    public ALI_RESULT_ERROR_NO GetErrorNo()
    {
        return m_errNo;
    }

    private IEnumerator SendHttp(DownloadHandlerScript handler = null)
    {
        UnityWebRequest request = UnityWebRequest.Post(m_url,m_post);
        // A custom handler replaces the default buffer, and the text and data reads below then go
        // through it.
        if(handler != null) {
            request.downloadHandler = handler;
        }

        yield return request.SendWebRequest(); // 結果を返してくるまで待機

        // An HTTP error status is checked before a network failure; both cases skip result
        // parsing.
        if(request.isHttpError) {
            m_errNo = ALI_RESULT_ERROR_NO.RESULT_ERROR_NO_DBERROR;
        }
        else if(request.isNetworkError) {
            m_errNo = ALI_RESULT_ERROR_NO.RESULT_ERROR_NO_NETWORK;
        }
        else {
            m_errNo = ALI_RESULT_ERROR_NO.RESULT_ERROR_NO_NON;

            if(m_isBinary) {
                m_result_byte = request.downloadHandler.data;
            }
            else {
                if(m_isJson) {
                    try {
                        // If the top-level JSON is not an object, dic is null and ContainsKey
                        // throws, which ends in the catch as DBERROR. MiniJSON yields integers as
                        // long, so the cast goes through long before the enum.
                        m_result_data = MiniJSON.Json.Deserialize(request.downloadHandler.text);

                        Dictionary<string,System.Object> dic = m_result_data as Dictionary<string,System.Object>;

                        if(dic.ContainsKey("ERROR_NO")) {
                            m_errNo = (ALI_RESULT_ERROR_NO)(long)dic["ERROR_NO"];
                        }
                    }
                    catch(Exception) {
                        m_errNo = ALI_RESULT_ERROR_NO.RESULT_ERROR_NO_DBERROR;
                    }
                }
                else {
                    m_result_text = request.downloadHandler.text;
                }
            }
        }

        // Set last, after the error number and the result, so a poller that sees true reads
        // finished values.
        m_isEnd = true;
    }

    private string EncodeHTMLForm(List<AliPostData> data)
    {
        if(data == null) {
            return string.Empty;
        }

        string encoded = string.Empty;
        for(int i = 0;i < data.Count;i++) {
            if(encoded != string.Empty) {
                encoded += "&";
            }
            encoded += UnityWebRequest.EscapeURL(data[i].name) + '=' + UnityWebRequest.EscapeURL(data[i].value);
        }

        return encoded;
    }
}
