/*
 * Slot for making the mold: with no 0 it accepts the selected PENCHI item, and with any other no
 * the ITA item. On a match, both items leave the inventory, the mold is added and shown, its flag
 * is set and a save starts. Any other selection does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

//金型を管理するスクリプト
public class Kanagata : ItemDetailObject
{
    public int   no;

    public override void OnClick()
    {
        base.OnClick();
        GameMainScene.ITEM_ID true_item;
        if (no == 0)
        {
            true_item = GameMainScene.ITEM_ID.ITEM_ID_PENCHI;
        }
        else 
        {
            true_item = GameMainScene.ITEM_ID.ITEM_ID_ITA;
        }
        if (m_scene.GetSelectItem() == true_item)
        {

            m_scene.KetteiSePlay();
            m_scene.UnsetItemList(GameMainScene.ITEM_ID.ITEM_ID_ITA);
            m_scene.UnsetItemList(GameMainScene.ITEM_ID.ITEM_ID_PENCHI);
			m_scene.SetItemList(GameMainScene.ITEM_ID.ITEM_ID_KANAGATA);
			m_scene.StartDetailWindow( GameMainScene.ITEM_ID.ITEM_ID_KANAGATA );
			GlobalData.SetFlag( GlobalData.FLAG_ID.FLAG_ID_KANAGATA_GET );
            m_scene.StartGameSave();
        }
    }
}
