/*
 * Scrolls the answer list to a chosen entry; SetClass must run before OnIndexClick.
 */
using UnityEngine;
using UnityEngine.UI;

public class Answer1 : MonoBehaviour
{
    private GameMainScene m_scene = null;
    private ScrollRect m_scrollRect = null;
    public void SetClass(GameMainScene scene, ScrollRect scrollRect)
    {
        m_scene = scene;
        m_scrollRect = scrollRect;
    }
    public void OnIndexClick(int id, bool se)
    {
        if (se)
        {
            m_scene.KetteiSePlay();
        }
        int max = transform.childCount - 1;
        // Entry ids count from 1: with 17 children max is 16, so id 1 gives 1 (the top) and id 17
        // gives 0.
        m_scrollRect.verticalNormalizedPosition = (max <= 0) ? 1f : 1f - (float)(id - 1) / max;
    }
}
