/*
 * Fades the alpha of every Image in m_image linearly toward a target value, advanced frame by
 * frame in Update, while TextSkip jumps straight to the target. Each SetAlpha call starts the fade
 * from the previous target, not from the alpha currently shown.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CeapChara : AliScriptChara {

    public Image[] m_image;
    float m_alphaTime;
    float m_alphaTimeMax;

    float m_alpha = 1.0f;
    float m_cAlpha = 1.0f;

    public void SetAlpha(float alpha,float t) {
        m_alpha = m_cAlpha;
        m_cAlpha = alpha;
        m_alphaTimeMax = t;
        m_alphaTime = 0.0f;
    }
    private void Update() {
        if (m_cAlpha != m_alpha) {
            m_alphaTime += Time.deltaTime;
            if (m_alphaTime > m_alphaTimeMax) {
                m_alphaTime = m_alphaTimeMax;
                m_alpha = m_cAlpha;
            }
            // Linear interpolation: from 1 to 0 over 0.5 s, at 0.25 s this gives 1 - 1 * 0.25 /
            // 0.5 = 0.5. A duration of zero or less applies the target at once.
            float alpha = m_alphaTimeMax > 0.0f ? m_alpha - ((m_alpha - m_cAlpha) * m_alphaTime / m_alphaTimeMax) : m_cAlpha;
            for (int cnt = 0; cnt < m_image.Length; cnt++) {
                Color c;
                c = m_image[cnt].color;
                c.a = alpha;
                m_image[cnt].color = c;
            }
        }
    }
    public override void TextSkip() {
        if (m_cAlpha != m_alpha) {
            m_alpha = m_cAlpha;
            for (int cnt = 0; cnt < m_image.Length; cnt++) {
                Color c;
                c = m_image[cnt].color;
                c.a = m_alpha;
                m_image[cnt].color = c;
            }
        }
    }
}
