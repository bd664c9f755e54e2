/*
 * Forwards pointer-down events from this EventTrigger to the Memo that Memo.Start registers;
 * presses before registration are ignored.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class MemoEvent : EventTrigger
{
    // メモオブジェクト
    private Memo m_object;

    // 設定
    public void SetItemObject(Memo obj)
    {
        m_object = obj;
    }

    public override void OnPointerDown(PointerEventData data)
    {
        if(m_object != null)
        {
            m_object.OnPointerDown(data);
        }
    }

}
