/*
 * Sizes a banner to the screen and fetches it from a server. BannerStart posts the ID form through
 * m_http, and Update polls m_http.IsEnd each frame until the reply ends. On success it shows the
 * banner and sets the success flag; on an error it sets the stop flag. InitPos should run first,
 * since SetPos uses the stored height.
 */
using UnityEngine;

/// <summary>
/// 自社バナー（サーバーからユニットのバナーをもらって表示）
/// </summary>
public class MyBanner : MonoBehaviour
{
	// バナーサーバー
	[SerializeField]
	private string m_serverUrl = AliHttp.HTTP_SERVER_URL;
	// 通信
	[SerializeField]
	private AliHttp m_http = null;
	// バナー
	[SerializeField]
	private GameObject m_banner = null;

	// 画面サイズ
	private int m_width;
	private int m_height;
	// 通信中
	private bool m_request = false;
	// 終了
	private bool m_stop = false;
	// 成功
	private bool m_success = false;

	// 画面サイズに合わせて配置
	public void InitPos(int width, int height)
	{
		m_width = width;
		m_height = height;
		// 320×50の比率で横幅いっぱい
		m_banner.GetComponent<RectTransform>().sizeDelta = new Vector2(width, width * 50 / 320);
		SetPos(true);
	}

	// バナー開始（id:ユニット名、bottom:画面下に出す）
	public void BannerStart(string id, bool bottom, bool top)
	{
		SetPos(bottom && !top);
		m_stop = false;
		m_success = false;
		m_request = true;
		WWWForm form = new WWWForm();
		form.AddField("ID", id);
		m_http.HttpRequest(m_serverUrl, form);
	}

	// バナー終了
	public void BannerStop()
	{
		m_banner.SetActive(false);
		m_request = false;
		m_success = false;
		m_stop = true;
	}

	// 終了しているかどうか
	public bool IsStop()
	{
		return m_stop;
	}

	// 成功しているかどうか
	public bool IsSuccess()
	{
		return m_success;
	}

	// 画面の上下に置く
	private void SetPos(bool bottom)
	{
		// Height 1136 with a 100-high banner gives y = (1136 - 100) / 2 = 518, which puts the
		// banner's edge on the screen's top or bottom.
		float y = (m_height - m_banner.GetComponent<RectTransform>().sizeDelta.y) / 2;
		m_banner.transform.localPosition = new Vector3(0, bottom ? -y : y, 0);
	}

	void Update()
	{
		if (m_request && m_http.IsEnd())
		{
			m_request = false;
			if (m_http.GetErrorNo() == ALI_RESULT_ERROR_NO.RESULT_ERROR_NO_NON)
			{
				m_banner.SetActive(true);
				m_success = true;
			}
			else
			{
				m_stop = true;
			}
		}
	}
}
