/*
 * Fires the Start trigger on this object's Animator to begin its animation.
 */
using UnityEngine;

//========================================================================

public class BG003 : QuizBG
{
	//============================================================
	//!< パトライトが点いたときのアニメ開始
	public void StartAnim()
	{
		GetComponent<Animator>().SetTrigger("Start");
	}
}
