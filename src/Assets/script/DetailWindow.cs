/*
 * Shows a detail panel for one item at a time. Start gathers the ItemDetailObject children of
 * m_itemParent. StartWindow shows the child whose id matches and plays the open animation, and
 * EndWindow plays the close animation. Update steps m_status forward by polling the Animator's
 * normalized time, and m_status is NON while closed and WAIT while fully open; the query methods
 * read it.
 */
using UnityEngine;
using UnityEngine.UI;

public class DetailWindow : MonoBehaviour {

    public delegate void DetailWindowCloseSePlay();

    enum DETAIL_STATUS {
        DETAIL_STATUS_NON,
        DETAIL_STATUS_START_ANIM,
        DETAIL_STATUS_PHASE,
        /// <summary>
        /// WAIT and END_ANIM have fixed values because Update uses END_ANIM + 1 as an unnamed
        /// closing step, and IsCloseAnim tests &gt;= END_ANIM to cover both closing steps.
        /// </summary>
        DETAIL_STATUS_WAIT = 5,
        DETAIL_STATUS_END_ANIM = 10,
    };
    public GameObject m_itemParent;
    ItemDetailObject[] m_itemObject;

    public const int WINDOW_WIDTH = 496;


    Animator m_anim;
    DETAIL_STATUS m_status;
    DetailWindowCloseSePlay m_seFunc;
    /// <summary>
    /// -1 means no item is shown.
    /// </summary>
    int m_itemId=-1;

    public int GetItemId() {
        if (m_status == DETAIL_STATUS.DETAIL_STATUS_NON) {
            return -1;
        }
        return m_itemId;
    }
    /// <summary>
    /// m_itemObject is filled in Start, so this needs Start to have run first.
    /// </summary>
    public void SetScene(GameMainScene scene) {
        for (int cnt = 0; cnt < m_itemObject.Length; cnt++) {
            m_itemObject[cnt].SetScene(scene);
        }
    }
    public void SetCloseSePlayFunc(DetailWindowCloseSePlay func) {
        m_seFunc = func;
    }

    // Start is called before the first frame update
    void Start() {
        m_anim = GetComponent<Animator>();
        // There is one slot per direct child; each child starts hidden and sets its own id.
        m_itemObject = new ItemDetailObject[m_itemParent.transform.childCount];
        for(int cnt=0;cnt< m_itemObject.Length; cnt++) {
            m_itemObject[cnt] = m_itemParent.transform.GetChild(cnt).GetComponent<ItemDetailObject>();
            m_itemObject[cnt].gameObject.SetActive(false);
            m_itemObject[cnt].SetId();
        }
    }
    public void Reset() {
        EndWindow();
    }
    public void StartWindow(int itemId) {

        m_itemId = itemId;
        for (int cnt = 0; cnt < m_itemObject.Length; cnt++) {
            // Only the child with a matching id is shown; if none matches, all stay hidden.
            m_itemObject[cnt].gameObject.SetActive(m_itemObject[cnt].GetId() == itemId);
            if(m_itemObject[cnt].GetId() == itemId) {
                m_itemObject[cnt].StartDraw();
            }
        }

        // The open animation starts only from the closed state; calling again while open only
        // swaps the shown item.
        if(m_status == DETAIL_STATUS.DETAIL_STATUS_NON) {
            m_status = DETAIL_STATUS.DETAIL_STATUS_START_ANIM;
            GetComponent<Animator>().SetBool("WindowIn", true);
        }

    }

    public void EndWindow(bool se=false) {

        // Acts only when fully open; calls made during the open animation or while closing are
        // ignored.
        if (m_status == DETAIL_STATUS.DETAIL_STATUS_WAIT) {
            if (se) {
                if (m_seFunc != null) {
                    m_seFunc();
                }
            }
            m_itemId = -1;
            m_status = DETAIL_STATUS.DETAIL_STATUS_END_ANIM;
            GetComponent<Animator>().SetBool("WindowIn", false);
        }

    }
    public bool IsOpen() {
        if (m_status != DETAIL_STATUS.DETAIL_STATUS_NON) {
            return true;
        }
        return false;
    }
    public bool IsDraw() {
        if (m_status == DETAIL_STATUS.DETAIL_STATUS_WAIT) {
            return true;
        }
        return false;
    }
    public bool IsCloseAnim() {
        if (m_status >= DETAIL_STATUS.DETAIL_STATUS_END_ANIM) {
            return true;
        }
        return false;
    }

    // Update is called once per frame
    void Update() {

        switch (m_status) {
        // Spends one Update here, so the normalized time is first read at least one frame after
        // SetBool.
        case DETAIL_STATUS.DETAIL_STATUS_START_ANIM:
            m_status = DETAIL_STATUS.DETAIL_STATUS_PHASE;

            break;
        case DETAIL_STATUS.DETAIL_STATUS_PHASE:
            AnimatorStateInfo animation = m_anim.GetCurrentAnimatorStateInfo(0);    // (0)はレイヤー番号
            // A value of 1 means the current Animator state has played through once.
            if (1.0f <= animation.normalizedTime) {
                m_status = DETAIL_STATUS.DETAIL_STATUS_WAIT;
            }
            break;
        case DETAIL_STATUS.DETAIL_STATUS_END_ANIM:
            m_status = DETAIL_STATUS.DETAIL_STATUS_END_ANIM + 1;
            break;
        case DETAIL_STATUS.DETAIL_STATUS_END_ANIM+1:
            AnimatorStateInfo animation2 = m_anim.GetCurrentAnimatorStateInfo(0);    // (0)はレイヤー番号

            if (1.0f <= animation2.normalizedTime) {

                // Returns to NON, so IsOpen turns false and the next StartWindow plays the open
                // animation again.
                m_itemId = -1;
                m_status = DETAIL_STATUS.DETAIL_STATUS_NON;
            }

            break;
        }
    }
}
