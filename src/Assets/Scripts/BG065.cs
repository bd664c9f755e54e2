using UnityEngine;

public class BG065 : QuizBG
{
	/// <summary>
	/// Fires the "Start" animator trigger after drawing, only while FLAG_ID_CLEAR is set.
	/// </summary>
	public override void ActiveAfterDraw()
	{
		if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR)){
			GetComponent< Animator>().SetTrigger( "Start");
		}
	}
}
