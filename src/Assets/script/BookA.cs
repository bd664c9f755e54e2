/*
 * Shows or hides one extra page of an open book. Start fills the label text and StartDraw closes
 * the page. OnClick opens the page only with button 1 and closes it only with button 0, playing
 * the page sound on each change.
 */
using UnityEngine;
using UnityEngine.UI;

//本の見開き内容を管理するスクリプトA
public class BookA : ItemDetailObject
{
    public GameObject   m_page;
	public Text     m_text;
    public string m_textName;

    protected void Start ()
    {
        ParentScene.SetText(m_text, m_textName);
    }

    public override void StartDraw()
    {
		m_page.SetActive(false);
    }
	public void OnClick(int no)
    {
        base.OnClick();
        if (m_page.activeSelf == false)
        {
            if (no == 1)
            {
                m_page.SetActive(true);
                m_scene.SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_MAGAZINE_NO);
            }
        }
        else
        {
            if (no == 0)
            {
                m_page.SetActive(false);
                m_scene.SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_MAGAZINE_NO);
            }
        }
    }
}
