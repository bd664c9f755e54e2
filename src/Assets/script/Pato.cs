/*
 * Steps the Pato display through its pictures. Image 0 leads to image 1, and image 1 leads to
 * image 3 if the clear flag is set, or else image 2. From image 2 or 3, a click either applies the
 * selected ITEM_ID_DENCHI or returns to image 1. m_img needs at least four entries.
 */
using UnityEngine;
using UnityEngine.UI;

//パトライトを管理するスクリプト
public class Pato : ItemDetailObject {

    public GameObject[] m_img;
    public BG003        m_bg;
    public BG019        m_resetBg;
    public override void StartDraw()
    {
        for (int i = 0; i < m_img.Length; i++)
        {
            m_img[i].SetActive(false);
        }
        m_img[0].SetActive(true);
    }

    public void OnClick()
    {
        base.OnClick();
        if (m_img[0].activeSelf)
        {
            m_img[0].SetActive(false);
            m_img[1].SetActive(true);
            m_scene.KetteiSePlay();
        }
        else if (m_img[1].activeSelf)
        {
            m_img[1].SetActive(false);
            if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_PATO_CLEAR))
            {
                m_img[3].SetActive(true);
            }
            else
            {
                m_img[2].SetActive(true);
            }
            m_scene.KetteiSePlay();
        }
        else if (m_img[2].activeSelf || m_img[3].activeSelf)
        {
            // Also taken when image 3 already shows; it uses up the item, sets the flag, starts
            // the BG003 animation, saves and resets BG019's numbers.
            if (m_scene.GetSelectItem() == GameMainScene.ITEM_ID.ITEM_ID_DENCHI)
            {
                m_img[2].SetActive(false);
                m_img[3].SetActive(true);
                m_scene.UnsetItemList(GameMainScene.ITEM_ID.ITEM_ID_DENCHI);
                GlobalData.SetFlag(GlobalData.FLAG_ID.FLAG_ID_PATO_CLEAR);
				m_bg.StartAnim();
				m_scene.StartGameSave();
                m_resetBg.NumberReset();
            }
            else
            {
                m_img[1].SetActive(true);
                m_img[2].SetActive(false);
                m_img[3].SetActive(false);
            }
            m_scene.KetteiSePlay();
        }
    }
}
