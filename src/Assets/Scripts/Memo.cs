/*
 * Lets the player draw freehand on a memo image, and unlocks memo saving through an ad. Start
 * copies the image's pixels into m_buffer and into a separate point-filtered texture. A
 * pointer-down, forwarded by MemoEvent, stamps a square pen dot. Each Update while the same
 * pointer stays down draws dots along a line from the last position, then uploads m_buffer to the
 * texture. Buttons open the pen and color pickers, or a yes/no window whose answer Update polls
 * through m_phase; m_phase also steps through the reward ad, the fallback banner and a 40-second
 * countdown.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

public class Memo : MonoBehaviour
{
    /// <summary>
    /// Length in seconds of the countdown shown after the fallback banner succeeds, before saving
    /// is unlocked.
    /// </summary>
    private const int AD_TIME_MAX = 40;

    // Imageコンポーネント
    public Image m_image;
    public Image m_colorImage;
    public Image m_saveImage;

    // イベント用
    public MemoEvent m_event;

    // 選択中のペン画像
    public RectTransform m_penImage;

    // 表示場所
    public GameObject m_penSelect;
    public GameObject m_colorSelect;
    public GameObject m_selectBG;

    public GameObject m_adBg;
    public Image[] m_colorSelectImage;
    public GameMainScene m_scene;
    public Text m_adNum;

    // 現在のタッチ対象
    private bool m_touchFlag;
    private int m_touchId;
    /// <summary>
    /// Last drawn point in whole texel coordinates, so Update can join it to the next pointer
    /// position.
    /// </summary>
    private Vector2 m_touchPos;
    /// <summary>
    /// Recomputed on every ChangeImagePos call, so moving the image during a stroke is taken into
    /// account.
    /// </summary>
    private Vector2 m_imagePos;

    // imageのテクスチャ
    private Texture2D m_drawTexture;
    // imageのスプライト
    private Sprite m_sprite;
    // imageのバッファ
    private Color[] m_buffer;
    // imageの初期バッファ
    private Color[] m_initBuffer;

    // 現在選択中のペン
    private int m_setDot;

    // 現在選択中の色
    private Color m_setColor = new Color(0, 0, 0);


    // ペンのサイズ
    // 細い、普通、太い
    private readonly int[] PEN_WIDTH = { 4, 8, 16 };
    // ペンボタンのサイズ
    // 細い、普通、太い
    private readonly int[] PEN_BUTTON_WIDTH = { 10, 30, 50 };

    // 状態
    private int m_phase;
    /// <summary>
    /// Seconds elapsed in the phase 13 countdown; reset to 0 when the fallback banner succeeds.
    /// </summary>
    private float m_timer;

    /// <summary>
    /// Returns the live array, not a copy; changes made through it appear on screen only after
    /// SetBuffer uploads them.
    /// </summary>
    public Color[] GetBuffer() { return m_buffer; }
    public void SetBuffer()
    {
        // テクスチャにセットして更新
        m_drawTexture.SetPixels(m_buffer);
        m_drawTexture.Apply();
    }

    /// <summary>
    /// The sprite and texture are created at runtime in Start, so they are destroyed here
    /// explicitly; m_image's sprite is cleared first so it no longer refers to the destroyed
    /// sprite.
    /// </summary>
    void OnDestroy()
    {
        m_buffer = null;
        m_image.sprite = null;
        if (m_sprite != null)
        {
            Destroy(m_sprite);
            m_sprite = null;
        }
        if (m_drawTexture != null)
        {
            Destroy(m_drawTexture);
            m_drawTexture = null;
        }
    }

    public void MemoStart()
    {
        // Raises the Animator's "Start" bool; case 4 of OnButtonPush lowers it again.
        GetComponent<Animator>().SetBool("Start", true);
    }

    // Start is called before the first frame update
    void Start()
    {
        // イベント用オブジェクト設定
        m_event.SetItemObject(this);

        // 色表示
        m_colorImage.color = m_setColor;

        SelectOff();

        // GetPixels needs a Texture2D with readable pixels. If mainTexture is not a Texture2D,
        // m_drawTexture stays null and the log line below is the only sign.
        Texture2D texture = m_image.mainTexture as Texture2D;

        m_imagePos = AliTouch.ChangeGamePos(m_image.gameObject);

        if (texture != null)
        {
            // 初期画像の取得
            m_initBuffer = texture.GetPixels();
            // m_initBuffer keeps the untouched pixels for the reset in phase 1, so all drawing
            // goes into this copy.
            m_buffer = new Color[m_initBuffer.Length];
            m_initBuffer.CopyTo(m_buffer, 0);

            // Edits go into a new RGBA32 texture without mipmaps, so the source texture is left
            // unchanged; Point filtering keeps pen squares sharp when the image is scaled.
            m_drawTexture = new Texture2D(texture.width, texture.height, TextureFormat.RGBA32, false);
            m_drawTexture.filterMode = FilterMode.Point;
            // テクスチャにセットして更新
            m_drawTexture.SetPixels(m_buffer);
            m_drawTexture.Apply();

            // イメージの更新
            m_sprite = Sprite.Create(m_drawTexture, new Rect(0, 0, m_drawTexture.width, m_drawTexture.height), Vector2.zero);
            m_image.sprite = m_sprite;
        }
        else
        {
            Debug.Log("not texture 2d");
        }
    }

    // セットメニュー
    public void SelectOff()
    {
        m_penSelect.SetActive(false);
        m_selectBG.SetActive(false);
        m_colorSelect.SetActive(false);
    }

    // ボタン押した時の処理
    public void OnButtonPush(int no)
    {
        // The button index is passed in: 0 pen picker, 1 color picker, 2 reset, 3 close/save, 4
        // back.
        switch (no)
        {
            // ペン表示ボタン
            case 0:
                // Pressing the same picker button again closes it with the cancel sound.
                if (m_penSelect.activeSelf)
                {
                    m_scene.CancelSePlay();
                    SelectOff();
                }
                else
                {
                    m_scene.KetteiSePlay();
                    m_penSelect.SetActive(true);
                    m_selectBG.SetActive(true);
                }
                break;

            // 色ボタン
            case 1:
                if (m_colorSelect.activeSelf)
                {
                    m_scene.CancelSePlay();
                    SelectOff();
                }
                else
                {
                    m_scene.KetteiSePlay();
                    m_colorSelect.SetActive(true);
                    m_selectBG.SetActive(true);
                }
                break;

            // メモを元に戻すボタン
            case 2:
                m_scene.KetteiSePlay();
                // Phase 1 makes Update poll the yes/no window; a result of 0 restores the initial
                // pixels.
                m_phase = 1;
                m_scene.StartYNWindow(GlobalData.GetStringData("ST_MENU002"));
                break;

            // 閉じるボタン
            case 3:
                m_scene.KetteiSePlay();
                // Once the save flag is set, the memo is saved at once; otherwise phase 10 asks
                // whether to go through the ad to unlock saving.
                if (GlobalData.IsMemoSaveFlag())
                {
                    m_scene.StartMemoSave();
                    SetSaveImageColor(false);
                }
                else
                {
                    m_phase = 10;
                    m_scene.StartYNWindow(GlobalData.GetStringData("ST_MENU005"));
                }

                break;

            // 戻るボタン
            case 4:
                m_scene.CancelSePlay();
                GetComponent<Animator>().SetBool("Start", false);
                break;
        }
    }

    // ペンを選んだ時の処理
    public void OnSelectPen(int no)
    {
        // no indexes both PEN_WIDTH and PEN_BUTTON_WIDTH, so only 0 to 2 are valid; for example 1
        // gives an 8-texel pen and a 30-unit preview square.
        m_setDot = no;

        Vector2 v = m_penImage.sizeDelta;
        v.x = PEN_BUTTON_WIDTH[m_setDot];
        v.y = PEN_BUTTON_WIDTH[m_setDot];
        m_penImage.sizeDelta = v;
        m_scene.KetteiSePlay();
        SelectOff();
    }

    // 色ボタンを押した時の処理
    public void OnSetColor(int no)
    {
        // no indexes m_colorSelectImage, so the picker swatch's color becomes the pen color.
        m_setColor = m_colorSelectImage[no].color;
        // 色表示
        m_colorImage.color = m_setColor;
        m_scene.KetteiSePlay();
        SelectOff();
    }

    // タッチ処理 (最初)
    public void OnPointerDown(PointerEventData data)
    {
        // すでにタッチしている場合は無視
        if (!m_touchFlag && data.pointerId >= -1)
        {
            // Only one pointer draws at a time; in Unity's event system, ids of -1 and above are
            // the left mouse button and touches.
            m_touchId = data.pointerId;

            // The position is truncated to whole texels so that the comparison in Update detects
            // real texel moves.
            m_touchPos = ChangeImagePos(AliTouch.ChangeScreenPos(AliTouch.GetTouchPos(m_touchId)));

            m_touchPos.x = (int)m_touchPos.x;
            m_touchPos.y = (int)m_touchPos.y;

            // 色を塗る
            SetColorDot((int)m_touchPos.x, (int)m_touchPos.y);
            // Lowers the save icon's red channel to mark unsaved changes.
            SetSaveImageColor(true);

            // テクスチャにセットして更新
            m_drawTexture.SetPixels(m_buffer);
            m_drawTexture.Apply();

            // Set last, so Update extends the stroke from m_touchPos starting on the next frame.
            m_touchFlag = true;
        }
    }

    // タッチした座標をtextureに合わせて変換
    private Vector2 ChangeImagePos(Vector2 pos)
    {
        // 元画像の左上の位置を取得
        m_imagePos = AliTouch.ChangeGamePos(m_image.gameObject);
        // 元画像の左下の位置を原点にする
        pos.x -= m_imagePos.x;
        pos.y -= m_imagePos.y;
        // マウス位置を補正
        pos.x += m_drawTexture.width / 2;
        // No scaling is applied, so one game unit equals one texel. With a 256x256 texture, a
        // pointer at m_imagePos plus (10, -20) maps to texel (138, 108), because m_imagePos maps
        // to the centre (128, 128).
        pos.y += m_drawTexture.height / 2;
        return pos;
    }

    // 一点の色を変更
    private void SetColorDot(int cx, int cy)
    {
        // The pen is a size-by-size square starting size/2 left of and below the point: size 8 at
        // (10, 10) fills x and y from 6 to 13.
        int size = PEN_WIDTH[m_setDot];
        int x, y;
        int sy = cy - size / 2;
        int ey = sy + size;
        int sx = cx - size / 2;
        int ex = sx + size;
        // 場外のチェック
        if (sy < 0)
        {
            // Clamping keeps every index inside m_buffer; a dot entirely outside the texture
            // leaves an empty range and draws nothing.
            sy = 0;
        }
        if (ey > m_drawTexture.height)
        {
            ey = m_drawTexture.height;
        }
        if (sx < 0)
        {
            sx = 0;
        }
        if (ex > m_drawTexture.width)
        {
            ex = m_drawTexture.width;
        }
        for (y = sy; y < ey; y++)
        {
            for (x = sx; x < ex; x++)
            {
                // m_buffer is row-major with width texels per row, matching Texture2D.SetPixels,
                // where row 0 is the bottom.
                m_buffer.SetValue(m_setColor, x + y * m_drawTexture.width);
            }
        }
    }

    // 線を引く
    private void SetColorLine(int sx, int sy, int ex, int ey)
    {
        // Steps one texel at a time along the longer axis and interpolates the other axis with
        // integer division, stamping a pen dot at each step.
        int w = sx - ex;
        int h = sy - ey;
        if (w < 0) w = -w;
        if (h < 0) h = -h;
        if (w == 0 && h == 0) return; // 移動していないのは無視

        int i;
        if (h > w)
        {
            // The ends are swapped when needed so the loop always runs toward increasing y (or x
            // below).
            if (ey < sy)
            {
                int workY = sy;
                sy = ey;
                ey = workY;
                int workX = sx;
                sx = ex;
                ex = workX;
            }
            // From (0,0) to (3,9): h=9 > w=3, so i runs from 1 to 9, and x = 3*i/9 gives
            // 0,0,1,1,1,2,2,2,3.
            for (i = 1; i <= h; ++i)
            {
                SetColorDot(sx + (ex - sx) * i / h, sy + i);
            }
        }
        else
        {
            if (ex < sx)
            {
                int workY = sy;
                sy = ey;
                ey = workY;
                int workX = sx;
                sx = ex;
                ex = workX;
            }
            for (i = 1; i <= w; ++i)
            {
                SetColorDot(sx + i, sy + (ey - sy) * i / w);
            }
        }
    }

    /// <summary>
    /// Common end of the unlock flow, reached after a successful reward ad or when the countdown
    /// runs out; it also clears the unsaved mark and returns to phase 0.
    /// </summary>
    private void SetSaveKaihou()
    {
        GlobalData.SetMemoSaveFlag();
        m_adBg.SetActive(false);
        m_scene.StartMemoSave();
        m_scene.StartGameSave();
        m_scene.BannerStart();
        m_scene.TopBannerStart();
        SetSaveImageColor(false);
        m_phase = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // The stroke continues only while the same pointer id is down; releasing clears
        // m_touchFlag, so the next press starts a new stroke.
        if (m_touchFlag)
        {
            if (AliTouch.IsTouch(m_touchId))
            {
                Vector2 pos = ChangeImagePos(AliTouch.ChangeScreenPos(AliTouch.GetTouchPos(m_touchId)));

                pos.x = (int)pos.x;
                pos.y = (int)pos.y;

                // The texture upload is skipped while the pointer stays on the same texel.
                if (pos.x != m_touchPos.x ||
                    pos.y != m_touchPos.y)
                {
                    SetColorLine((int)m_touchPos.x, (int)m_touchPos.y, (int)pos.x, (int)pos.y);
                    // テクスチャにセットして更新
                    m_drawTexture.SetPixels(m_buffer);
                    m_drawTexture.Apply();
                }
                m_touchPos = pos;
            }
            else
            {
                m_touchFlag = false;
            }
        }

        switch (m_phase)
        {
            // メモを元に戻す
            case 1:
                // Only 0 and 1 are handled; any other value leaves m_phase as it is, so the window
                // is polled again next frame.
                int ret = m_scene.GetWindowSelectButton();
                if (ret == 0)
                {
                    // テクスチャを元に戻す
                    m_initBuffer.CopyTo(m_buffer, 0);
                    // テクスチャにセットして更新
                    m_drawTexture.SetPixels(m_buffer);
                    m_drawTexture.Apply();
                    m_phase = 0;
                    SetSaveImageColor(true);
                }
                else if (ret == 1)
                {
                    m_phase = 0;
                }
                break;

            // メモ解放確認
            case 10:
                // As in phase 1, other return values keep polling; 0 starts the ad and moves to
                // phase 11.
                int ret2 = m_scene.GetWindowSelectButton();
                if (ret2 == 0)
                {
                    m_scene.BannerStop();
                    m_adNum.text = "";
                    m_adBg.SetActive(true);
                    m_scene.StartAd();
                    m_phase++;
                }
                else if (ret2 == 1)
                {
                    m_phase = 0;
                }
                break;

            // 広告表示
            case 11:
                // If the reward ad fails, the game's own banner is tried as a fallback in phase
                // 12.
                if (m_scene.IsStopAd())
                {
                    if (m_scene.IsSuccessAd())
                    {
                        SetSaveKaihou();
                    }
                    else
                    {
                        // 自広告
                        m_phase++;
                        m_scene.BannerStart();
                        m_scene.MyBannerStart();
                    }
                }
                break;

            // 自広告表示
            case 12:
                // If the own banner stops without success, a message window is shown and the flow
                // ends without unlocking.
                if (m_scene.IsMyBannerSuccess())
                {
                    m_timer = 0;
                    m_phase++;
                    m_adNum.text = "" + (AD_TIME_MAX - (int)m_timer);
                }
                else if (m_scene.IsMyBannerStop())
                {
                    m_scene.BannerStop();
                    m_scene.MyBannerStop();
                    m_scene.StartWindow(GlobalData.GetStringData("ST_MENU001"), 0);
                    m_adBg.SetActive(false);
                    m_phase = 0;
                }
                break;

            // 自広告表示中
            case 13:
                {
                    // The label changes only when the whole-second value changes. It reads 40 down
                    // to 0, and the unlock happens on the frame m_timer passes 41; for example,
                    // 40.98 to 41.01 gives oldsec 0 and sec -1.
                    int oldsec = AD_TIME_MAX - (int)m_timer;
                    m_timer += Time.deltaTime;
                    int sec = AD_TIME_MAX - (int)m_timer;
                    // 1秒が経過したら
                    if (oldsec != sec)
                    {
                        // 0秒になったら終わり
                        if (sec < 0)
                        {
                            m_scene.BannerStop();
                            m_scene.MyBannerStop();
                            SetSaveKaihou();
                        }
                        else
                        {
                            m_adNum.text = "" + sec;
                        }
                    }
                }
                break;
        }
    }

    /// <summary>
    /// true lowers the red channel of m_saveImage to 0.6 to mark edits, and false restores it to
    /// 1.0; the other channels are kept.
    /// </summary>
    private void SetSaveImageColor(bool change)
    {
        Color c = m_saveImage.color;
        if (change)
        {
            c.r = 0.6f;
        }
        else
        {
            c.r = 1.0f;
        }
        m_saveImage.color = c;
    }
}
