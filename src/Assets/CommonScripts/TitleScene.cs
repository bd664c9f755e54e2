/*
 * Runs the title screen as a phase machine. Start calls BWIn(0.5f) and starts the title music, and
 * Update moves to button waiting once that fade ends. The click handlers act only in that phase.
 * Start and credit clicks call BlackOut, and Update loads the chosen scene when it ends; the menu
 * click opens m_menu without leaving the phase.
 */
using UnityEngine;

public class TitleScene : ParentScene {
    enum TITLE_SCENE_PHASE {
        TITLE_SCENE_BI_WAIT_PHASE = 0,
        TITLE_SCENE_BUTTON_WAIT_PHASE = 10,
        TITLE_SCENE_EXIT_BO_WAIT_PHASE = 100,
    }
    TITLE_SCENE_PHASE m_phase;

    [SerializeField]
    Menu m_menu = null;

    SCENE_NO m_nextScene;

    // Start is called before the first frame update
    protected new void Start() {
        base.Start();

        m_phase = TITLE_SCENE_PHASE.TITLE_SCENE_BI_WAIT_PHASE;
        SetLoadingVisible(false);

        BWIn(0.5f);
        BGMFadePlay(BGM_NO.BGM_TITLE);
    }

    // Update is called once per frame
    protected new void Update() {
        base.Update();
        switch (m_phase) {
        case TITLE_SCENE_PHASE.TITLE_SCENE_BI_WAIT_PHASE:
            if (IsBWOIEnd()) {
                m_phase = TITLE_SCENE_PHASE.TITLE_SCENE_BUTTON_WAIT_PHASE;
            }
            break;
        case TITLE_SCENE_PHASE.TITLE_SCENE_EXIT_BO_WAIT_PHASE:
            if (IsBWOIEnd()) {
                NextScene(m_nextScene);
            }
            break;
        }
    }

    // 次のシーンへ（暗転してから）
    void StartNextScene(SCENE_NO scene) {
        // The phase check drops further clicks while blacking out, so the first chosen scene is
        // the one loaded.
        if (m_phase == TITLE_SCENE_PHASE.TITLE_SCENE_BUTTON_WAIT_PHASE) {
            KetteiSePlay();
            m_nextScene = scene;
            BlackOut(0.5f);
            m_phase = TITLE_SCENE_PHASE.TITLE_SCENE_EXIT_BO_WAIT_PHASE;
        }
    }
    public void OnStartClick() {
        StartNextScene(SCENE_NO.GAME_MAIN_SCENE_ID);
    }
    public void OnCreditClick() {
        StartNextScene(SCENE_NO.CREDIT_SCENE_ID);
    }
    public void OnMenuClick() {
        if (m_phase == TITLE_SCENE_PHASE.TITLE_SCENE_BUTTON_WAIT_PHASE) {
            KetteiSePlay();
            m_menu.MenuStart(this, false);
        }
    }
}
