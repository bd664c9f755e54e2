/*
 * Shows a whole number as a row of digit images under this object. Init finds ten digit templates
 * in the prefab, records the widest, and clones one Image slot per allowed digit. SetNumber clamps
 * the value and copies each digit's sprite and size into the slots, ones digit first. It hides
 * unused leading slots, then places the shown slots from right to left. Init runs once, either
 * from Start or from the first SetNumber call, and Update keeps the alpha of the shown slots in
 * line with m_alpha.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class AliNumberImage : MonoBehaviour {
    public enum AliNumberImageClassDefine {
        ALI_NUMBER_IMAGE_ALIGN_LEF,
        ALI_NUMBER_IMAGE_ALIGN_CENTER,
        ALI_NUMBER_IMAGE_ALIGN_RIGHT
    }
    [SerializeField]
    private GameObject m_numberPrefab;
    [SerializeField]
    private int m_maxDigits;
    [SerializeField]
    private float m_alpha = 1;
    [SerializeField]
    private AliNumberImageClassDefine m_Align;
    [SerializeField]
    private int m_space;

    [SerializeField]
    private bool m_Zero;
    private List<GameObject> m_numObjList = new List<GameObject>();
    private List<GameObject> m_numPrefabList = new List<GameObject>();
    [SerializeField]
    private bool m_widthUnify;
    /// <summary>
    /// Width of the widest digit template, used as the width of every slot when m_widthUnify is
    /// set.
    /// </summary>
    private float m_maxWidth;

    /// <summary>
    /// Largest value that fits in m_maxDigits digits, built in Init; for example, 3 digits gives
    /// 999.
    /// </summary>
    private int m_maxNum;
    private int m_number;
    private bool m_init = false;
    // Use this for initialization
    void Start() {
        if( !this.m_init ) {
            this.Init();
        }
    }
    public void Init() {
        m_init = true;

        for( int ii = 0; ii < 10; ++ii ) {
            // The prefab needs children named "0" to "9", and the list index then equals the
            // digit.
            this.m_numPrefabList.Add( this.m_numberPrefab.transform.Find( "" + ii ).gameObject );
            RectTransform _rect = this.m_numPrefabList[ii].GetComponent<RectTransform>();
            if( this.m_maxWidth < _rect.sizeDelta.x) {
                this.m_maxWidth = _rect.sizeDelta.x;
            }
        }

        for( int ii = 0; ii < m_maxDigits; ++ii ) {
            this.m_maxNum = this.m_maxNum * 10 + 9;
            GameObject _obj = GameObject.Instantiate( this.m_numPrefabList[0], new Vector3( 0, 0, 0 ), Quaternion.identity );
            _obj.SetActive( false );
            _obj.transform.SetParent( transform, false );
            var _rectTransform = _obj.GetComponent<RectTransform>();

            Vector3 _vec = _rectTransform.localScale;
            // Resets x and y scale to 1 after parenting and keeps z.
            _vec.x = 1;
            _vec.y = 1;
            _rectTransform.localScale = _vec;
            this.m_numObjList.Add( _obj );
        }
        // Redraws the stored value, which is 0 the first time.
        this.SetNumber( this.m_number );
    }

    public void SetNumber( int num ) {
        if( !this.m_init ) {
            this.Init();
        }
        // With 3 digits, 1500 shows as 999, and negative values show as 0.
        if( num > this.m_maxNum ) {
            num = this.m_maxNum;
        }
        else if( num < 0 ) {
            num = 0;
        }
        this.m_number = num;

        float _totalWidth = 0;
        for( int ii = 0; ii < this.m_maxDigits; ++ii ) {

            int _numValue = num % 10;
            // num still holds this digit and all higher ones. For 42 with 3 digits and m_Zero off,
            // slot 0 shows 2, slot 1 shows 4, and slot 2 (num 0) is hidden. Slot 0 always shows,
            // so zero appears as one digit.
            if( _numValue != 0 || num > 0 || this.m_Zero || ii == 0 ) {
                Image _image = this.m_numObjList[ii].GetComponent<Image>();
                Image _prefabImage = this.m_numPrefabList[_numValue].GetComponent<Image>();

                _image.sprite = _prefabImage.sprite;
                Color _color = _image.color;
                _color.a = this.m_alpha;
                _image.color = _color;

                RectTransform _rect = this.m_numObjList[ii].GetComponent<RectTransform>();
                RectTransform _prefabRect = this.m_numPrefabList[_numValue].GetComponent<RectTransform>();
                _rect.sizeDelta = _prefabRect.sizeDelta;

                if( this.m_widthUnify ) {
                    _totalWidth += this.m_maxWidth;
                } else {
                    _totalWidth += _prefabRect.sizeDelta.x;
                }
                        
                // Adds one gap between each pair of shown slots.
                if( ii > 0 ) {
                    _totalWidth += this.m_space;
                }

                this.m_numObjList[ii].SetActive( true );
            } else {
                this.m_numObjList[ii].SetActive( false );
            }
            num /= 10;
        }

        float _xPos = 0;
        // _xPos starts at the right edge of the ones digit. With left alignment the row spans 0 to
        // the total width, with center it is centred on 0, and with right alignment it ends at 0.
        switch( this.m_Align ) {
            case AliNumberImageClassDefine.ALI_NUMBER_IMAGE_ALIGN_LEF:
                _xPos = _totalWidth;
                break;
            case AliNumberImageClassDefine.ALI_NUMBER_IMAGE_ALIGN_CENTER:
                _xPos = _totalWidth / 2;
                break;
            case AliNumberImageClassDefine.ALI_NUMBER_IMAGE_ALIGN_RIGHT:
                _xPos = 0;
                break;
        }
        for( int ii = 0; ii < this.m_maxDigits; ++ii ) {
            // Only leading slots are ever hidden, so the first hidden slot ends the row.
            if( !this.m_numObjList[ii].activeSelf ) {
                break;
            }
            var _rectTransform = this.m_numObjList[ii].GetComponent<RectTransform>();
            Vector3 _vec = _rectTransform.localPosition;

            _vec.y = 0;
            if( m_widthUnify ) {
                // Each slot is centred half its width left of the edge. For a width of 20 and an
                // edge at 60, the centre is 50 and the next edge is 40, before spacing.
                _vec.x = ( _xPos - this.m_maxWidth/2 );
                _xPos -= this.m_maxWidth;
            } else {
                _vec.x = ( _xPos - _rectTransform.sizeDelta.x / 2 );
                _xPos -= _rectTransform.sizeDelta.x;
            }
            _rectTransform.localPosition = _vec;
            _xPos -= this.m_space;
        }
    }
    private void Update() {
        for( int ii = 0; ii < this.m_maxDigits; ++ii ) {
            if( !this.m_numObjList[ii].activeSelf ) {
                break;
            }
            Image _image = this.m_numObjList[ii].GetComponent<Image>();
            Color _color = _image.color;
            // Only writes the colour when alpha differs, so changes to m_alpha take effect on the
            // next frame.
            if(_color.a != this.m_alpha) {
                _color.a = this.m_alpha;
                _image.color = _color;
            }
        }
    }
}
