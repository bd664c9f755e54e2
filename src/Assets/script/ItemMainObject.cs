/*
 * Base for scene objects that need the game scene. SetScene stores the scene, the sound helpers
 * play through it and so need SetScene first, and OnDestroy clears the reference. StartDraw and
 * OnClick do nothing unless overridden.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemMainObject : MonoBehaviour {

    protected GameMainScene m_scene;

    protected void OnDestroy()
    {
        m_scene = null;
    }
    public void SetScene(GameMainScene scene)
    {
        m_scene = scene;
    }
    protected void Start ()
    {

    }
    public virtual void StartDraw()
    {

    }
    public virtual void OnClick()
    {

    }
    // Update is called once per frame
	void Update () {
	
	}
	
    protected void PlayClickSe()
    {
        m_scene.SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO);
    }
    public void PlayCursorSe()
    {
        m_scene.SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_CURSOR_NO);
    }
    protected void PlaySe(AudioClip data)
    {
        m_scene.SEPlay(data);
    }
}
