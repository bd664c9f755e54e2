/*
 * Shows a message with up to m_button.Length buttons and records which one was pressed.
 * StartWindow resets the choice to -1 and opens the window. OnButtonClick closes it, stores the
 * index and calls the sound callback. Callers poll GetWindowSelectButton until it is no longer -1.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// メッセージウインドウ（ボタンなし・はい／いいえ等）
/// </summary>
public class PurposeWindow : MonoBehaviour
{
	// ウインドウ
	[SerializeField]
	private GameObject m_window = null;
	// メッセージ
	[SerializeField]
	private Text m_text = null;
	// ボタン
	[SerializeField]
	private GameObject[] m_button = null;
	// ボタンの文字
	[SerializeField]
	private Text[] m_buttonText = null;

	// SE再生コールバック
	private System.Action<int> m_sePlay = null;
	// ボタン数
	private int m_buttonNum = 0;
	// 押されたボタン（待っている間は-1）
	private int m_selectButton = -1;

	// SE再生コールバックセット
	public void SetSePlay(System.Action<int> sePlay)
	{
		m_sePlay = sePlay;
	}

	// ウインドウ出す
	public void StartWindow(string text, int buttonNum, string[] buttonText)
	{
		m_text.text = text;
		m_buttonNum = buttonNum;
		m_selectButton = -1;
		for (int i = 0; i < m_button.Length; i++)
		{
			m_button[i].SetActive(i < buttonNum);
			if ((i < buttonNum) && (buttonText != null))
				m_buttonText[i].text = buttonText[i];
		}
		m_window.SetActive(true);
	}

	// 押されたボタンを取得
	public int GetWindowSelectButton()
	{
		return m_selectButton;
	}

	// ボタンが押された（ボタンなしのときはウインドウを押すと0）
	public void OnButtonClick(int no)
	{
		// With no buttons, only index 0 is accepted; with 2 buttons, 0 and 1 are. Clicks on a
		// closed window are ignored, so the first press stands.
		if (!m_window.activeSelf || (no >= ((m_buttonNum > 0) ? m_buttonNum : 1)))
			return;
		m_window.SetActive(false);
		m_selectButton = no;
		if (m_sePlay != null)
			m_sePlay(no);
	}
}
