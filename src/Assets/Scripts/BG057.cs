/*
 * A door background. StartDraw shows the open door if BG057 is clear. Otherwise, when the BG058
 * lock is clear, it plays the opening sequence. A click on the open door plays the door sound,
 * triggers "Start2" and runs m_clear until the animation ends.
 */
using UnityEngine;

public class BG057 : QuizBG
{
	public GameObject m_door;
	/// <summary>
	/// 0 is idle, 1 is set on the click, and 2 waits for animator layer 0 to finish.
	/// </summary>
	int m_clear;

	public override void StartDraw()
	{
		base.StartDraw();
		if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG057_CLEAR)){
			SetDrawObject( m_door);
		}else
		if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG058_CLEAR))
		{
			m_scene.SEPlay( GLOBAL_SE_DEFINE.GLOBAL_SE_DOOR_OPEN_NO);
			StartUseItem( new UseItem( "Start", GameMainScene.ITEM_ID.ITEM_ID_NON, GlobalData.FLAG_ID.FLAG_ID_BG057_CLEAR, 0, null, 0.5f, true));
		}
	}

	public void Update()
	{
		base.Update();
		switch( m_clear){
			// One frame passes at state 1, so the state info is read after SetTrigger("Start2")
			// takes effect rather than before.
			case 1: m_clear++; break;
			case 2:
			AnimatorStateInfo info = GetComponent< Animator>().GetCurrentAnimatorStateInfo( 0);
			// A normalizedTime of 1.0 or more means one full play of the state. m_clear then
			// returns to 0 and script 5 starts.
			if( 1.0f <= info.normalizedTime){
				m_clear = 0;
				m_scene.StartScript( 5);
			}
			break;
		}
	}

	public void OnClick()
	{
		if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG057_CLEAR)){
			m_scene.SEPlay( GLOBAL_SE_DEFINE.GLOBAL_SE_DOOR_OPEN_NO);
			m_scene.ClickNG( true);
			m_clear = 1;
			GetComponent< Animator>().SetTrigger( "Start2");
		}else{
			// While the door is closed, the click leads to 58, the KEY4 lock.
			m_scene.ChangeBG( 58);
		}
		m_scene.KetteiSePlay();
	}
}
