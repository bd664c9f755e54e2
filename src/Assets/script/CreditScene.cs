/*
 * Runs the credits screen: after a fade-in it waits for the back button, fades to black and
 * returns to the title scene. Update advances a three-step phase value, while buttons call
 * OnBackClick and OnLinkClick. The back click is only stored as a flag, and Update acts on it on
 * its next frame. Link buttons pass an integer id that selects an external page to open.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

public class CreditScene : ParentScene {
    /// <summary>
    /// Phases run in the order 0, 10, 100, and only Start and Update change the phase.
    /// </summary>
    enum CREDIT_SCENE_PHASE {
        CREDIT_SCENE_BI_WAIT_PHASE = 0,
        CREDIT_SCENE_BUTTON_WAIT_PHASE = 10,
        CREDIT_SCENE_EXIT_BO_WAIT_PHASE = 100,
    }
    CREDIT_SCENE_PHASE m_phase;

    /// <summary>
    /// Set by OnBackClick and never cleared, since the scene is left once the blackout finishes.
    /// </summary>
    bool m_backClick;

    // Start is called before the first frame update
    protected void Start() {
        // This Start hides ParentScene's Start, so the base start-up runs only through this
        // explicit call.
        base.Start();

        // Assigns a text key to each of three named labels through the ParentScene helper.
        SetText("PresentedText", "ST_CREDIT001");
        SetText("ImageText", "ST_CREDIT002");
        SetText("SoundText", "ST_CREDIT004");

        m_phase = CREDIT_SCENE_PHASE.CREDIT_SCENE_BI_WAIT_PHASE;
        SetLoadingVisible(false);

        // Starts a half-second fade-in, and the first phase waits for it to end.
        BWIn(0.5f);
    }

    // Update is called once per frame
    protected void Update() {
        switch (m_phase) {
        case CREDIT_SCENE_PHASE.CREDIT_SCENE_BI_WAIT_PHASE:
            // The same IsBWOIEnd check closes both this fade-in phase and the exit phase.
            if (IsBWOIEnd()) {
                m_phase = CREDIT_SCENE_PHASE.CREDIT_SCENE_BUTTON_WAIT_PHASE;
            }
            break;
        case CREDIT_SCENE_PHASE.CREDIT_SCENE_BUTTON_WAIT_PHASE:
            // Clicks during the fade-in never set the flag, because OnBackClick only accepts them
            // in this phase.
            if (m_backClick) {
                BlackOut(0.5f);
                m_phase = CREDIT_SCENE_PHASE.CREDIT_SCENE_EXIT_BO_WAIT_PHASE;
            }
            break;
        case CREDIT_SCENE_PHASE.CREDIT_SCENE_EXIT_BO_WAIT_PHASE:
            if (IsBWOIEnd()) {
                // Leaves for the title scene once the half-second blackout has ended.
                NextScene(SCENE_NO.TITLE_SCENE_ID);
            }
            break;
        }
    }

    /// <summary>
    /// Called from a link button with an id that is cast to CREDIT_LINK_ID. It plays the OK sound,
    /// then opens the matching page with Application.OpenURL. Unlike OnBackClick it checks no
    /// phase, and an id with no case only plays the sound.
    /// </summary>
    public void OnLinkClick(int no) {
        SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO);
        switch((CREDIT_LINK_ID)no) {
        case CREDIT_LINK_ID.CREDIT_LINK_VALTANOR_ID:
            Application.OpenURL("https://www.studio-one.example");
            break;
        case CREDIT_LINK_ID.CREDIT_LINK_VALTANOR_TWITTER_ID:
            Application.OpenURL("http://www.twitter.com/StudioOneGames");
            break;
        case CREDIT_LINK_ID.CREDIT_LINK_AC_ID:
            //  Ａｃイラスト　様
            Application.OpenURL("https://www.ac-illust.com");
            break;
        case CREDIT_LINK_ID.CREDIT_LINK_PIPOYA_ID:
            Application.OpenURL("http://pixel-material.example/");
            break;
        case CREDIT_LINK_ID.CREDIT_LINK_RII_ID:
            Application.OpenURL("http://font-studio.example/font/");
            break;
        case CREDIT_LINK_ID.CREDIT_LINK_TYPE_LABO_ID:
            Application.OpenURL("http://font-works.example/");
            break;
        case CREDIT_LINK_ID.CREDIT_LINK_MINIKURU_ID:
            Application.OpenURL("http://craft-room.example/");
            break;
        case CREDIT_LINK_ID.CREDIT_LINK_KAKURE_ID:
            Application.OpenURL("http://hidden-grove.example/");
            break;
        case CREDIT_LINK_ID.CREDIT_LINK_KRACHWARE_ID:
            Application.OpenURL("http://blueprint-tool.example/");
            break;
        case CREDIT_LINK_ID.CREDIT_LINK_ETORIE_ID:
            Application.OpenURL("http://art-atelier.example/index.html");
            break;
        case CREDIT_LINK_ID.CREDIT_LINK_ILLUSTRAIN_ID:
            //  illustRain　様
            Application.OpenURL("http://illustrain.com/");
            break;
        case CREDIT_LINK_ID.CREDIT_LINK_SOZAI_GOOD_ID:
            //  ソザイグッド　様
            Application.OpenURL("https://sozai-good.com/");
            break;
        case CREDIT_LINK_ID.CREDIT_LINK_NEKOBOLT_ID:
            Application.OpenURL("http://cat-workshop.example/");
            break;
        case CREDIT_LINK_ID.CREDIT_LINK_TURBOSQUID_ID:
            //  TURBOSQUID 様
            Application.OpenURL("https://www.turbosquid.com/");
            break;
        case CREDIT_LINK_ID.CREDIT_LINK_UNITY_STORE_ID:
            //  Asset Store 様
            Application.OpenURL("https://assetstore.unity.com/");
            break;
        case CREDIT_LINK_ID.CREDIT_LINK_BACH_ID:
            Application.OpenURL("http://music-room.example/");
            break;
        case CREDIT_LINK_ID.CREDIT_LINK_BASTET_TAIL_ID:
            Application.OpenURL("http://sound-garden.example/");
            break;
        case CREDIT_LINK_ID.CREDIT_LINK_PR_MUSIC_ID:
            Application.OpenURL("http://music-hall.example");
            break;
        case CREDIT_LINK_ID.CREDIT_LINK_KOMORIDAIRA_ID:
            Application.OpenURL("http://sound-studio.example/");
            break;
        case CREDIT_LINK_ID.CREDIT_LINK_FREE_SOUND_EFFECT_ID:
            Application.OpenURL("http://effect-archive.example/");
            break;
        case CREDIT_LINK_ID.CREDIT_LINK_SE_LABO_ID:
            //   効果音ラボ.  様
            Application.OpenURL("https://soundeffect-lab.info/");
            break;
        case CREDIT_LINK_ID.CREDIT_LINK_SE_JITENN_ID:
            //   効果音辞典  様
            Application.OpenURL("https://sounddictionary.info/");
            break;
        case CREDIT_LINK_ID.CREDIT_LINK_THE_MATCHMAKERS_ID:
            Application.OpenURL("http://audio-works.example/m2/index.html");
            break;
        }
    }
    public void OnBackClick() {
        // Ignores clicks outside the button-wait phase, so a second click or a click during a fade
        // neither replays the sound nor restarts the blackout.
        if (m_phase == CREDIT_SCENE_PHASE.CREDIT_SCENE_BUTTON_WAIT_PHASE) {
            SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO);
            m_backClick = true;
        }
    }
}
