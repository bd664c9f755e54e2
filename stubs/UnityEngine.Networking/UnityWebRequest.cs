// Stand-in for Unity's UnityWebRequest (UnityEngine.Networking): a real HTTP request through HttpClient.
// isNetworkError on a transport failure (or the ~10 s timeout), isHttpError on a non-2xx status.
using System;
using System.Collections;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
	public class DownloadHandler
	{
		internal byte[] m_data;
		public byte[] data { get { return m_data; } }
		public string text { get { return m_data == null ? null : Encoding.UTF8.GetString(m_data); } }
	}

	// Type only: the body is kept as in a buffer handler
	public class DownloadHandlerScript : DownloadHandler
	{
	}

	// Yield it from a coroutine: MoveNext is true until the request is done
	public class UnityWebRequestAsyncOperation : IEnumerator
	{
		readonly UnityWebRequest m_request;
		internal UnityWebRequestAsyncOperation(UnityWebRequest request) { m_request = request; }
		public object Current { get { return null; } }
		public bool MoveNext() { return !m_request.m_done; }
		public void Reset() { }
	}

	public class UnityWebRequest
	{
		/// <summary>
		/// Every request times out after 10 s here, whereas Unity's UnityWebRequest has no timeout
		/// unless one is set.
		/// </summary>
		static readonly HttpClient s_client = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(10) };

		readonly string m_uri;
		readonly byte[] m_body;
		internal volatile bool m_done;
		volatile bool m_networkError;
		long m_responseCode;
		UnityWebRequestAsyncOperation m_operation;

		public DownloadHandler downloadHandler { get; set; } = new DownloadHandler();
		public bool isNetworkError { get { return m_done && m_networkError; } }
		public bool isHttpError { get { return m_done && !m_networkError && (m_responseCode < 200 || m_responseCode >= 300); } }

		UnityWebRequest(string uri, byte[] body) { m_uri = uri; m_body = body; }

		// Form fields go as application/x-www-form-urlencoded; a null form is an empty body
		public static UnityWebRequest Post(string uri, WWWForm formData)
		{
			return new UnityWebRequest(uri, formData == null ? new byte[0] : formData.data);
		}

		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			if (m_operation == null) {
				m_operation = new UnityWebRequestAsyncOperation(this);
				DownloadHandler handler = downloadHandler;
				Task.Run(() => Send(handler));
			}
			return m_operation;
		}

		async Task Send(DownloadHandler handler)
		{
			try {
				ByteArrayContent content = new ByteArrayContent(m_body);
				content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
				using (HttpResponseMessage response = await s_client.PostAsync(m_uri, content).ConfigureAwait(false)) {
					byte[] bytes = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					if (handler != null) handler.m_data = bytes;
					m_responseCode = (long)response.StatusCode;
				}
			} catch (Exception) {	// HttpRequestException, timeout, bad address
				m_networkError = true;
			}
			m_done = true;
		}

		// As Unity's WWWTranscoder.URLEncode: UTF-8 bytes, space as '+', control, non-ASCII and forbidden bytes as %xx
		public static string EscapeURL(string s)
		{
			if (s == null) return null;
			const string forbidden = "@&;:<>=?\"'/\\!#%+$,{}|^[]`";	// Unity's WWWTranscoder.urlForbidden
			StringBuilder sb = new StringBuilder();
			foreach (byte b in Encoding.UTF8.GetBytes(s)) {
				if (b == ' ') sb.Append('+');
				else if (b < 0x20 || b > 0x7e || forbidden.IndexOf((char)b) >= 0) sb.Append('%').Append(b.ToString("x2"));
				else sb.Append((char)b);
			}
			return sb.ToString();
		}
	}
}
