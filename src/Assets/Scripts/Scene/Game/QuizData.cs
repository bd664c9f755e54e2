/*
 * Keeps one room, a QuizBG child found by a name built from its number, active at a time. SetScene
 * hides every room and opens the saved one, and the button handlers move to the current room's
 * neighbours. Each switch saves the number, sets the three buttons' visibility and calls
 * ActiveAfterDraw a frame later.
 */
using System.Collections;
using UnityEngine;

public class QuizData : MonoBehaviour
{
    private GameMainScene m_scene = null;
    private QuizBG m_nowBg = null;
    public void SetScene(GameMainScene scene)
    {
        m_scene = scene;
        for (int ii = 0; ii < transform.childCount; ii++)
        {
            QuizBG bg = transform.GetChild(ii).GetComponent<QuizBG>();
            if (bg != null)
            {
                bg.SetScene(scene);
                bg.gameObject.SetActive(false);
            }
        }
        ChangeBG(GlobalData.GetBgNo());
    }
    public void ChangeBG(int no)
    {
        Transform trans = transform.Find("BG" + AliMain.AliNumberString(no, 3, 10));
        if (trans == null)
        {
            // A number with no matching child changes nothing, so the current room stays active.
            return;
        }
        if (m_nowBg != null)
        {
            m_scene.SeAllLoopStop();
            m_nowBg.gameObject.SetActive(false);
        }
        m_nowBg = trans.GetComponent<QuizBG>();
        m_nowBg.gameObject.SetActive(true);
        GlobalData.SetBgNo(no);
        m_nowBg.StartDraw();
        m_scene.SetLeftButtonActive(m_nowBg.GetLeftBgNo() != 0);
        m_scene.SetRightButtonActive(m_nowBg.GetRightBgNo() != 0);
        m_scene.SetBackButtonActive(m_nowBg.GetBackBgNo() != 0);
        StartCoroutine(AfterDraw(m_nowBg));
    }
    private IEnumerator AfterDraw(QuizBG bg)
    {
        // Waits one frame; if another switch happened meanwhile, the older room gets no
        // ActiveAfterDraw.
        yield return null;
        if (bg == m_nowBg)
        {
            bg.ActiveAfterDraw();
        }
    }
    public void OnLRButtonClick(bool left)
    {
        ChangeBG(left ? m_nowBg.GetLeftBgNo() : m_nowBg.GetRightBgNo());
    }
    public void OnBackButtonClick()
    {
        ChangeBG(m_nowBg.GetBackBgNo());
    }
}
