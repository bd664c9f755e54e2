/*
 * Pages through an open book one page at a time, with a back button shown once any page is open.
 * StartDraw returns to the closed cover and picks the cleared or uncleared cover picture from the
 * clear flag. OnClick moves forward or back and plays the page sound.
 */
using UnityEngine;
using UnityEngine.UI;

//本の見開きを管理するスクリプトC
public class BookC : ItemDetailObject
{
    public GameObject[] m_page;
    public GameObject   m_back;
    public GameObject   m_kyougaku;
    public GameObject   m_flower;
    /// <summary>
    /// Number of pages opened so far, from 0 to m_page.Length; the visible page is m_page[m_pageNo
    /// - 1].
    /// </summary>
    int                 m_pageNo;
	public Text[]       m_text;
    protected void Start ()
    {
        ParentScene.SetText(m_text[0],
            "ST_INFO_" + AliMain.AliNumberString((int)GameMainScene.ITEM_ID.ITEM_ID_BOOKC, 3, 10));
        for (int i = 1; i < m_text.Length; i++)
        {
            // Extra labels take keys from 100 upward: slot 1 uses 100 and slot 2 uses 101.
            ParentScene.SetText(m_text[i],
                "ST_INFO_" + AliMain.AliNumberString(100 + i - 1, 3, 10));
        }
    }

    public override void StartDraw()
    {
        m_pageNo = 0;

        bool isClear = GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR);
        m_kyougaku.SetActive(!isClear);
        m_flower.SetActive(isClear);

		for( int i = 0; i < m_page.Length; i++ )
		{
			m_page[i].SetActive( false );
		}
        m_back.SetActive(false);

    }
	public void OnClick(int no)
    {
        base.OnClick();
        if (no == 0) // 戻るボタン
        {
            if (m_pageNo <= 0)
            {
                return;
            }

            m_pageNo--;
            m_page[m_pageNo].SetActive(false);

            // Going back from 1 to 0 returns to the cover, so the back button hides instead of an
            // earlier page showing.
            if (m_pageNo <= 0)
            {
                m_back.SetActive(false);
            }
            else
            {
                m_page[m_pageNo - 1].SetActive(true);
            }
        }
        else
        {
            if (m_pageNo >= m_page.Length)
            {
                return;
            }

            m_back.SetActive(true);
            if (m_pageNo > 0)
            {
                m_page[m_pageNo - 1].SetActive(false);
            }
            m_page[m_pageNo].SetActive(true);
            m_pageNo++;

        }
        m_scene.SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_MAGAZINE_NO);
    }
}
