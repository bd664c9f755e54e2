/*
 * Base MonoBehaviour for one game background view. It holds the numbers of the neighbouring
 * backgrounds and collects the ItemMainObject children under an "Item" child. Update runs a
 * three-phase item-use sequence that StartUseItem begins: consume the item, wait for the
 * animation, then wait a delay and apply the results. SetScene must supply the GameMainScene
 * before an item use or a save, since both go through m_scene. Nested helpers support puzzles: a
 * click history, selectors that cycle each slot's value shown as text or as one active child, and
 * a drawer that opens after a clear flag and hands out an item.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// クイズ背景
/// </summary>
public class QuizBG : MonoBehaviour
{
	// 左背景
	[SerializeField]
	protected int m_leftBg = 0;
	// 右背景
	[SerializeField]
	protected int m_rightBg = 0;
	// 後ろ背景
	[SerializeField]
	protected int m_backBg = 0;

	// Item
	private ItemMainObject[] m_itemData;

	// シーン
	protected GameMainScene m_scene;

	// アイテム使用
	protected class UseItem
	{
		/// <summary>
		/// The defaults do nothing: no animation, no item removed, no flag, background 0 keeps the
		/// current view and no reset. endTime is the wait in seconds after the animation.
		/// </summary>
		public UseItem(string anim = "", GameMainScene.ITEM_ID itemId = GameMainScene.ITEM_ID.ITEM_ID_NON, GlobalData.FLAG_ID flag = GlobalData.FLAG_ID.FLAG_ID_NON, int bg = 0, QuizBG numberReset = null, float endTime = 0.5f, bool endClickNgFalse = false)
		{
			m_animName = anim;
			m_itemId = itemId;
			m_flag = flag;
			m_bg = bg;
			m_endTime = endTime;
			m_numberReset = numberReset;
			m_endClickNgFalse = endClickNgFalse; 
		}
		public int m_phase = 0;				// フェイズ
		public float m_timer = 0;			// 汎用タイマー
		public string m_animName = string.Empty;	// アニメ名
		public GameMainScene.ITEM_ID m_itemId;	// アイテムID
		public GlobalData.FLAG_ID m_flag = GlobalData.FLAG_ID.FLAG_ID_NON;		// フラッグID
		public int m_bg;					// 移動先の背景
		public float m_endTime = 0.5f;		// 終わってから
		public bool m_endClickNgFalse = false;	// 終わった後に動けるようにする
		public QuizBG m_numberReset;		// ナンバーリセット
	}
	private UseItem m_useItem = null;	// 使用アイテム

	// クイズ連続でクリアするための
	protected class QuizRenzokuData
	{
		public int[] m_num;
		public QuizRenzokuData(int max)
		{
			// -1 marks a slot that no click has filled yet.
			m_num = new int[max];
			NumberReset();
		}
		// ナンバーリセット
		public void NumberReset()
		{
			for (int i = 0; i < m_num.Length; i++)
			{
				m_num[i] = -1;
			}
		}
		// クリック処理
		public void OnClick(int no)
		{
			// Shifts the history one place right and puts the newest click at index 0, dropping
			// the oldest. For example, with length 3 the clicks 1, 2, 3 leave {3, 2, 1}.
			for (int i = m_num.Length - 1; i > 0; i--)
			{
				m_num[i] = m_num[i - 1];
			}
			m_num[0] = no;
		}
	}

	// クイズ選択用
	protected class QuizSelectData
	{
		private UnityEngine.UI.Text[] m_text;
		private GameObject[] m_qImage;
		private int m_max;
		public int[] m_num;
		private readonly string[] m_q;
		private readonly string[][] m_qq;
		/// <summary>
		/// Text variant in which every slot picks from the same list q. When q is null, each slot
		/// shows a digit from 0 to 9.
		/// </summary>
		public QuizSelectData(UnityEngine.UI.Text[] text, string[] q = null)
		{
			m_text = text;
			m_q = q;
			m_num = new int[m_text.Length];
			for (int i = 0; i < m_num.Length; i++)
				m_num[i] = 0;
		}
		/// <summary>
		/// Text variant in which slot i cycles through its own list qq[i].
		/// </summary>
		public QuizSelectData(UnityEngine.UI.Text[] text, string[][] qq)
		{
			m_text = text;
			m_qq = qq;
			m_num = new int[m_text.Length];
			for (int i = 0; i < m_num.Length; i++)
				m_num[i] = 0;
		}
		public QuizSelectData(GameObject[] q)
		{
			m_qImage = q;
			m_num = new int[m_qImage.Length];
			for (int i = 0; i < m_num.Length; i++)
				m_num[i] = 0;
			// Image variant. The first object's child count is used as the number of choices for
			// every slot.
			m_max = m_qImage[0].transform.childCount;
		}
		// ナンバーリセット
		public void NumberReset()
		{
			for (int i = 0; i < m_num.Length; i++)
				m_num[i] = 0;
		}
		// リセット
		public void Reset()
		{
			// Redraws every slot from m_num without changing the values, for example after
			// NumberReset has set them all to 0.
			if (m_text != null)
			{
				// 文字
				if (m_qq != null)
				{
					for (int i = 0; i < m_num.Length; i++)
						m_text[i].text = string.Empty + m_qq[i][m_num[i]];
				}
				else if (m_q != null) {
					for (int i = 0; i < m_num.Length; i++)
						m_text[i].text = string.Empty + m_q[m_num[i]];
				}
				else
				{
					for (int i = 0; i < m_num.Length; i++)
						m_text[i].text = string.Empty + m_num[i];
				}
			}
			else
			{
				// オブジェクト
				for (int i = 0; i < m_num.Length; i++)
				{
					for (int j = 0; j < m_max; j++)
						m_qImage[i].transform.GetChild(j).gameObject.SetActive(m_num[i] == j);
				}
			}
		}
		// クリック処理
		public void OnClick(int no)
		{
			// Advances slot no by one and wraps to 0 past the last choice: digits go from 9 to 0,
			// lists wrap at their length and images wrap at the child count. Only that slot is
			// redrawn.
			m_num[no]++;
			if (m_text != null)
			{
				// 文字
				if (m_qq != null)
				{
					if (m_num[no] >= m_qq[no].Length)
						m_num[no] = 0;
					m_text[no].text = string.Empty + m_qq[no][m_num[no]];
				}
				else if (m_q != null)
				{
					if (m_num[no] >= m_q.Length)
						m_num[no] = 0;
					m_text[no].text = string.Empty + m_q[m_num[no]];
				}
				else
				{
					if (m_num[no] > 9)
						m_num[no] = 0;
					m_text[no].text = string.Empty + m_num[no];
				}
			}
			else
			{
				// オブジェクト
				if (m_num[no] >= m_max)
					m_num[no] = 0;
				for (int i = 0; i < m_max; i++)
					m_qImage[no].transform.GetChild(i).gameObject.SetActive(m_num[no] == i);
			}
		}
	}

	// 引き出し用
	protected class HikidashiData
	{
		/// <summary>
		/// Holds the openNo of the open drawer, or 0 while it is closed.
		/// </summary>
		private int m_openFlag;		// 引き出しオープンフラグ
		private int m_phase;		// フェイズ
		private float m_timer;		// タイマー

		public HikidashiData()
		{
		}

		// 開いているかどうか
		public bool IsOpen()
		{
			return m_openFlag != 0;
		}

		// リセット
		public void Reset()
		{
			m_openFlag = 0;			// 引き出しオープンフラグ
			m_phase = 0;			// フェイズ
			m_timer = 0;			// タイマー
		}

		// オートオープン(m_timerは初期化済み)
		public void SetAutoOpen(int openNo)
		{
			// A non-zero openNo makes Update open the drawer under that number after 0.5 s.
			m_phase = openNo;		// フェイズ
			m_timer = 0;			// タイマー
		}

		// アイテムを取得する
		public static void GetItem(GameMainScene scene, GlobalData.FLAG_ID getFlagId, GameObject getItemGameObject, GameMainScene.ITEM_ID detailItemId, GameMainScene.ITEM_ID getItemId = GameMainScene.ITEM_ID.ITEM_ID_NON)
		{
			// Sets the taken flag, hides the pickup object, and adds the item to the list, or adds
			// a card when no item id is given. It then shows the detail window and saves.
			GlobalData.SetFlag(getFlagId);
			if (getItemGameObject != null)
				getItemGameObject.SetActive(false);
			if (getItemId != GameMainScene.ITEM_ID.ITEM_ID_NON)
				scene.SetItemList(getItemId);
			else
				scene.AddCardNum();
			scene.StartDetailWindow(detailItemId);
			scene.StartSaveData();
		}

		// 引き出し(falseだったら終了して良し)
		public bool Hikidashi(GameMainScene scene,
			int openNo,							// 引き出しオープン時の番号(0以外)
			GlobalData.FLAG_ID getFlagId,		// 取得フラグ
			GlobalData.FLAG_ID clearFlagId,		// クリアフラグ（ここが一定量たまったらOpen可能になる）
			GameObject getItemGameObject,		// 取得するアイテムのオブジェクト
			GameObject openItemObject,			// オープンのとき
			GameMainScene.ITEM_ID detailItemId,		// 詳細表示するアイテムID
			GLOBAL_SE_DEFINE openSe = GLOBAL_SE_DEFINE.GLOBAL_SE_NON_NO,
			GLOBAL_SE_DEFINE closeSe = GLOBAL_SE_DEFINE.GLOBAL_SE_NON_NO,
			GameMainScene.ITEM_ID getItemId = GameMainScene.ITEM_ID.ITEM_ID_NON,	// 取得アイテムID（0ならカード）
			int notClearMoveBg = 0,				// 未クリア時の移動先背景
			GameObject[] otherOpenItemObject = null, // 開いたときに消すオブジェクト
			QuizBG resetBG = null				// 取得時に数値をリセットする背景
			)
		{
			// If this drawer is open and its item not yet taken, the item is taken and the method
			// returns true. If the item was already taken, the drawer closes and it returns false.
			// If the drawer is closed and the clear flag is set, it opens unless the item was
			// already taken, returning false either way. If not cleared, it moves to
			// notClearMoveBg and returns true, or returns false when that is 0.
			if (m_openFlag == openNo)
			{
				// 引き出し中だったら
				//　ここだけ取得フラグチェック
				if (!GlobalData.IsFlag(getFlagId))
				{
					// 未取得ならアイテム取得
					if (resetBG != null)
						resetBG.NumberReset();
					GetItem(scene, getFlagId, getItemGameObject, detailItemId, getItemId);
				}
				else
				{
					if (closeSe != GLOBAL_SE_DEFINE.GLOBAL_SE_NON_NO)
						scene.SEPlay(closeSe);

					m_openFlag = 0;
					openItemObject.SetActive(false);
					return false;
				}
			}
			else
			{
				// 未オープン
				//　ここでフラグチェック
				if (GlobalData.IsFlag(clearFlagId))
				{
					if (GlobalData.IsFlag(getFlagId))
					{
						return false;
					}

					// 引き出しを開く
					scene.SEPlay(openSe);
					
					m_openFlag = openNo;
					openItemObject.SetActive(true);

					if (otherOpenItemObject != null)
					{
						for (int i = 0; i < otherOpenItemObject.Length; i++)
							otherOpenItemObject[i].SetActive(false);
					}
					return false;
				}
				else
				{
					if (notClearMoveBg != 0)
					{
						// 動かしたい
						scene.ChangeBG(notClearMoveBg);
					}
					else
					{
						return false;
					}
				}
			}
			return true;
		}
		// オートオープン処理
		public void Update(GameMainScene scene, GameObject openObject, GlobalData.FLAG_ID setFlag = GlobalData.FLAG_ID.FLAG_ID_NON, GLOBAL_SE_DEFINE se = GLOBAL_SE_DEFINE.GLOBAL_SE_NON_NO)
		{
			// Once m_phase is non-zero, after 0.5 s of frames this opens the drawer, sets the
			// optional flag, saves, calls ClickNG(false) and sets m_phase back to 0, so it runs
			// only once.
			if (m_phase != 0)
			{
				m_timer += Time.deltaTime;
				if (m_timer >= 0.5f)
				{
					if (se != GLOBAL_SE_DEFINE.GLOBAL_SE_NON_NO)
						scene.SEPlay(se);
					m_openFlag = m_phase;
					openObject.SetActive(true);
					if (setFlag != GlobalData.FLAG_ID.FLAG_ID_NON)
						GlobalData.SetFlag(setFlag);
					scene.StartSaveData();
					scene.ClickNG(false);
					m_phase = 0;
				}
			}
		}
	}

	// ----------------------------------------

	// シーンセット
	public void SetScene(GameMainScene scene)
	{
		// Builds the item array first so every ItemMainObject child receives the scene.
		m_scene = scene;
		SetItemData();
		for (int i = 0; i < m_itemData.Length; i++)
		{
			m_itemData[i].SetScene(m_scene);
		}
	}

	// ゲーム中のセーブ処理
	protected void StartSaveData()
	{
		m_scene.StartGameSave();
	}

	// 初期化
	public void Start()
	{
		SetItemData();
	}

	// アイテムデータ作る
	protected void SetItemData()
	{
		// The array is built once, and later calls keep it. Without an "Item" child it is empty,
		// so the loops over it do nothing.
		if (m_itemData == null)
		{
			Transform trans = transform.Find("Item");
			if (trans == null)
			{
				m_itemData = new ItemMainObject[0];
			}
			else
			{
				m_itemData = new ItemMainObject[trans.childCount];
			}

			for (int i = 0; i < m_itemData.Length; i++)
			{
				m_itemData[i] = trans.GetChild(i).GetComponent<ItemMainObject>();
			}
		}
	}

	// ドロー始まったときにリセットする
	public virtual void StartDraw()
	{
		SetItemData();
		for (int i = 0; i < m_itemData.Length; i++)
		{
			m_itemData[i].StartDraw();
		}
	}

	// 次描画が終わった直後にこれを使用可能
	public virtual void ActiveAfterDraw()
	{
	}

	// アイテム使用開始
	protected void StartUseItem(UseItem item)
	{
		m_useItem = item;
	}

	// アイテム使用終了
	protected virtual void UseItemEndFunc()
	{

	}

	// 更新
	public void Update()
	{
		if (m_useItem != null)
		{
			switch (m_useItem.m_phase)
			{
			// Without an animation name the phase is bumped twice, which skips the animation wait
			// and goes straight to the timer phase.
			case 0:
				// アイテム
				if (m_useItem.m_itemId != GameMainScene.ITEM_ID.ITEM_ID_NON)
					m_scene.UnsetItemList(m_useItem.m_itemId);

				if (m_useItem.m_animName != string.Empty)
					GetComponent<Animator>().SetTrigger(m_useItem.m_animName);
				else
					m_useItem.m_phase++;

				m_useItem.m_phase++;
				break;

			case 1:
				// アニメ再生
				AnimatorStateInfo stateInfo = GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
				// normalizedTime reaches 1.0 once the current state on layer 0 has played through
				// one time.
				if (stateInfo.normalizedTime >= 1.0f)
				{
					m_useItem.m_phase++;
				}
				break;

			case 2:
				m_useItem.m_timer += Time.deltaTime;
				// The timer starts at 0 for each UseItem, so with the default 0.5 the end steps
				// run just over half a second after the animation.
				if(m_useItem.m_timer > m_useItem.m_endTime)
				{
					// フラグ
					if (m_useItem.m_flag != GlobalData.FLAG_ID.FLAG_ID_NON)
						GlobalData.SetFlag(m_useItem.m_flag);
					
					// 背景
					if (m_useItem.m_bg != 0)
						m_scene.ChangeBG(m_useItem.m_bg);
					
					// 数値リセット
					if (m_useItem.m_numberReset != null)
						m_useItem.m_numberReset.NumberReset();

					// アイテム再生終了
					UseItemEndFunc();

					// Clicks are re-enabled and the game saved only when requested. The item use
					// ends either way.
					if (m_useItem.m_endClickNgFalse)
					{
						m_scene.ClickNG(false);
						StartSaveData();
					}

					// Clearing ends the sequence. A StartUseItem call while a use is running
					// replaces it partway through.
					m_useItem = null;
				}
				break;
			}
			
		}
	}
	
	// 左
	public int GetLeftBgNo()
	{
		return m_leftBg;
	}
	
	// 右
	public int GetRightBgNo()
	{
		return m_rightBg;
	}
	
	// 後ろ
	public int GetBackBgNo()
	{
		return m_backBg;
	}
	
	// 透明オブジェクトを有効にして描画する
	protected void SetDrawObject(GameObject obj)
	{
		obj.SetActive(true);
		// Forces full opacity on an Image so an object kept at alpha 0 becomes visible. An object
		// without an Image is only activated.
		Image image = obj.GetComponent<Image>();
		if (image != null)
		{
			Color col = image.color;
			col.a = 1f;
			image.color = col;
		}
	}

	// ナンバーリセット
	public virtual void NumberReset()
	{

	}
}
