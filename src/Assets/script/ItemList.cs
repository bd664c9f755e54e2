/*
 * Shows owned items as a paged strip of slots. Start collects the item objects under the Item
 * child, hides them, reads their ids from their names and takes the slot count from m_listImage's
 * children. m_listId keeps owned ids in the order they were added, and ListPageChange moves the
 * matching objects into the slots for the current page. Clicking a slot selects its item, and
 * clicking it again opens or closes that item's detail window.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ItemList : MonoBehaviour {
    public GameObject   m_selectImage;
    public GameObject   m_leftButton;
    public GameObject   m_rightButton;
    /// <summary>
    /// Slot transforms in display order; item objects are reparented under them.
    /// </summary>
    List<Transform>     m_listListParent = new List<Transform>();
    public GameObject   m_listImage;
    ItemListObject[]    m_listObject;
    List<int>           m_listId = new List<int>();
    int                 m_page = 0;     // 現在のページ
    /// <summary>
    /// Start replaces this with the number of slots, so the 4 only applies before then.
    /// </summary>
    int                 ITEM_LIST_MAX = 4;
    /// <summary>
    /// -1 means nothing is selected.
    /// </summary>
    int                 m_selectId = -1;
    GameMainScene       m_scene;

    public int GetSelectId()
    {
        return m_selectId;
    }

    public void SetScene(GameMainScene scene)
    {
        m_scene = scene;
    }

	void Start () {
        Transform parent = transform.Find("Item");
        m_listObject = new ItemListObject[parent.childCount];

        for (int i = 0; i < parent.childCount; i++)
        {
            m_listObject[i] = parent.GetChild(i).GetComponent<ItemListObject>();
            m_listObject[i].gameObject.SetActive(false);
            m_listObject[i].SetId();
        }
        ITEM_LIST_MAX = m_listImage.transform.childCount;
        for (int i = 0; i < ITEM_LIST_MAX; i++)
        {
            m_listListParent.Add(m_listImage.transform.GetChild(i));
        }
        LRButtonInteractable(false);
        m_selectImage.SetActive(false);
    }

    public void Reset()
    {
        m_selectId = -1;
        m_selectImage.SetActive(false);
        for (int i = 0; i < m_listObject.Length; i++)
        {
            m_listObject[i].gameObject.SetActive(false);
        }
        m_listId.Clear();
        LRButtonInteractable(false);
    }

    void LRButtonInteractable(bool setFlag)
    {
        m_rightButton.GetComponent<Button>().interactable = setFlag;
        m_leftButton.GetComponent<Button>().interactable = setFlag;
    }

    //アイテム増加
    public void AddItemList(int itemId)
    {
        // Adding an id that is already in the list does nothing.
        for (int i = 0; i < m_listId.Count; i++)
        {
            if (m_listId[i] == itemId)
            {
                return;
            }
        }
        m_listId.Add(itemId);
        ItemListObject obj = GetItemListObject(itemId);
        if (obj != null)
        {
            obj.StartDraw();
        }
        ListPageChange(m_page);
        // The arrows become usable once the items outnumber the slots, e.g. on the 5th item with 4
        // slots.
        if (m_listId.Count > ITEM_LIST_MAX)
        {
            LRButtonInteractable(true);
        }
    }
    //アイテム削除
    public void DeleteItemList(int itemId)
    {
        m_selectId = -1;
        m_selectImage.SetActive(false);
        // List.Remove drops the first match and does nothing for an absent id. The refresh then
        // falls back to page 0 if the current page is now empty.
        m_listId.Remove(itemId);
        ListPageChange(m_page);
        if (m_listId.Count <= ITEM_LIST_MAX)
        {
            LRButtonInteractable(false);
        }
    }
    void Update () {
        
    }
    public void OnLRButtonClick(bool left)
    {
        m_scene.SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_CURSOR_NO);
        int page = m_page;
        // Last page index, e.g. 9 items and 4 slots give (9 - 1) / 4 = 2; with no items, C#
        // truncation gives 0.
        int page_max = (m_listId.Count - 1) / ITEM_LIST_MAX;
        if (left)
        {
            page--;
            if (page < 0)
            {
                page = page_max;
            }
        }
        else
        {
            page++;
            if (page > page_max)
            {
                page = 0;
            }
        }
        ListPageChange(page);
    }

    void ListPageChange(int page)
    {
        // Hides every object first so items from the previous page don't stay visible.
        for (int i = 0; i < m_listObject.Length; i++)
        {
            m_listObject[i].gameObject.SetActive(false);
        }

        // A page that starts past the end resets to 0, e.g. page 1 with 4 items and 4 slots starts
        // at position 4.
        if (ITEM_LIST_MAX * page >= m_listId.Count)
        {
            page = 0;
        }
        m_page = page;
        for (int i = 0; i < ITEM_LIST_MAX; i++)
        {
            int pos = m_page * ITEM_LIST_MAX + i;
            if (pos >= m_listId.Count)
            {
                break;
            }
            ItemListObject obj = GetItemListObject(m_listId[pos]);
            if (obj != null)
            {
                // worldPositionStays false makes the object take its slot's local layout.
                obj.transform.SetParent(m_listListParent[i], false);
                obj.gameObject.SetActive(true);
            }
        }

    }

    public ItemListObject GetItemListObject(int itemId)
    {
        for (int i = 0; i < m_listObject.Length; i++)
        {
            if (m_listObject[i].GetId() == itemId)
            {
                return m_listObject[i];
            }
        }
        return null;
    }

    public void OnListClick(int no)
    {
        // The slot index becomes a list position, and a click on an empty slot is ignored.
        int pos = m_page * ITEM_LIST_MAX + no;

        if (pos >= m_listId.Count)
        {
            return;
        }
        if (m_selectId == m_listId[pos])
        {   // ２回押したので、詳細
            // A second click on the item already in the detail window closes it. Otherwise the
            // sound plays only if the window actually opened.
            if (m_selectId == m_scene.GetDetailWindowItemId())
            {
                m_scene.CloseDetailWindow();
            }
            else if (m_scene.StartDetailWindow((GameMainScene.ITEM_ID)m_selectId))
            {
                m_scene.KetteiSePlay();
            }
        }
        else
        {
            m_selectId = m_listId[pos];
            m_selectImage.SetActive(true);
            m_selectImage.transform.SetParent(m_listListParent[no], false);
            m_scene.KetteiSePlay();
        }
    }
}
