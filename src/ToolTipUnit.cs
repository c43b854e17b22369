/*
 * Renders one tooltip bubble. The background is sized to fit the text, the bubble is placed beside
 * a world point, and the arrow moves to whichever corner faces that point. CreateToolTip stores
 * the text and point, resizes the bubble, and enables positioning. UpdatePosAndArrow converts the
 * point to a screen position, picks the horizontal and vertical side, and then re-anchors the
 * arrow from that choice. When a target GameObject is set, Update recomputes the point from the
 * target every frame, so the bubble follows it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToolTipUnit : MonoBehaviour
{
    public static float MaxWidth = 300;
    public static float Padding = 30;

    public RectTransform Rect;
    public Text UIToolTipText;
    public Transform UIArrow;
    public string ToolTipId;

    Vector3 m_OffSet = new Vector3(80, 25, 0);
    GameObject m_TargetGo;
    public Sprite[] TalkArrow;
    public Sprite[] ThinkArrow;

    private Vector3 DisplayPos;
    private bool m_Show = false;

    UITPPlaceH m_PlaceH;
    UITPPlaceV m_PlaceV;
    UITPTYPE m_TpType;
    void Awake()
    {
        // Offsets the text by Padding right and down from its anchor, matching the 2 * Padding the
        // resize methods add to the background.
        UIToolTipText.rectTransform.anchoredPosition = new Vector2(Padding, -Padding);
    }

    public void CreateToolTip(string tipsid, UITPTYPE tpType, string CacheText, Vector3 pos, GameObject targetGo = null)
    {
        ToolTipId = tipsid;
        UIToolTipText.text = CacheText;
        m_TpType = tpType;
        if (targetGo != null)
        {
            m_TargetGo = targetGo;
        }
        // Width must be settled before height, since preferredHeight depends on the wrapped width.
        ResizeBackgroundImageWidthToText();
        ResizeBackgroundImageHeightToText();
        DisplayPos = pos;
        // Until this flag is set, UpdatePosAndArrow does nothing, because DisplayPos has no value
        // yet.
        m_Show = true;
        UpdatePosAndArrow();
    }

    public void ResizeBackgroundImageWidthToText()
    {
        // Refreshes layout input so preferredWidth reflects the new text. A preferred width of 420
        // is capped to 300, giving a background 360 wide.
        UIToolTipText.CalculateLayoutInputHorizontal();
        float textWidth = UIToolTipText.preferredWidth;
        if (textWidth > MaxWidth)
        {
            textWidth = MaxWidth;
        }
        
        UIToolTipText.rectTransform.sizeDelta = new Vector2(textWidth, UIToolTipText.rectTransform.sizeDelta.y);
        Rect.GetComponent<RectTransform>().sizeDelta = new Vector2(UIToolTipText.rectTransform.sizeDelta.x + Padding * 2, UIToolTipText.rectTransform.sizeDelta.y + Padding * 2);


    }

    public void ResizeBackgroundImageHeightToText()
    {
        // Measured at the width just fixed, so wrapped lines count. A text height of 80 gives a
        // background 140 tall.
        float textheight = UIToolTipText.preferredHeight;
        UIToolTipText.rectTransform.sizeDelta = new Vector2(UIToolTipText.rectTransform.sizeDelta.x , textheight);
        Rect.GetComponent<RectTransform>().sizeDelta = new Vector2(UIToolTipText.rectTransform.sizeDelta.x + Padding * 2, UIToolTipText.rectTransform.sizeDelta.y + Padding * 2);


    }

    public void UpdatePosAndArrow()
    {
        if (!m_Show) return;
        // Reading ToolTipPosition also sets m_PlaceH and m_PlaceV, which SetAnchorPosition on the
        // next line depends on.
        this.gameObject.transform.localPosition = ToolTipPosition;

        SetAnchorPosition();
    }

    Vector2 ToolTipPosition
    {
        get
        {

            UnityEngine.Vector2 pos = GameLib.Util.MainCameraObjectWorldToScreenPoint(DisplayPos);
            // Goes LEFT when the bubble fits before width / 2. With width 1280, pos.x 100 and a
            // background 360 wide, 460 <= 640, so x becomes 100 - 80 + 180 = 200; otherwise it
            // shifts left by 80 plus half the width.
            if (pos.x + Rect.sizeDelta.x <= DisplayManager.width / 2)
            {
                pos.x -= m_OffSet.x;
                pos.x += Rect.sizeDelta.x / 2;
                m_PlaceH = UITPPlaceH.LEFT;
            }
            else
            {
                pos.x -= m_OffSet.x;
                pos.x -= Rect.sizeDelta.x / 2;
                m_PlaceH = UITPPlaceH.RIGHT;
            }

            // Goes TOP when the bubble would pass (height - 100) / 2. With height 720, pos.y 250
            // and a background 140 tall, 390 > 310, so y becomes 250 - 25 - 140 = 85.
            if (pos.y + Rect.sizeDelta.y > (DisplayManager.height - 100) / 2)
            {
                pos.y -= m_OffSet.y;
                pos.y -= Rect.sizeDelta.y;
                m_PlaceV = UITPPlaceV.TOP;
            }
            else
            {
                pos.y -= m_OffSet.y;
                pos.y += Rect.sizeDelta.y / 2;
                m_PlaceV = UITPPlaceV.BOTTON;
            }


            return pos;
        }
    }

    /// <summary>
    /// Index 0 is top-left, 1 top-right, 2 bottom-left and 3 bottom-right, so each arrow array
    /// needs four sprites. Pivot and anchors are set to the same corner, so anchoredPosition
    /// offsets the arrow from that corner of the bubble.
    /// </summary>
    void SetAnchorPosition()
    {
        // 左下
        if (m_PlaceV == UITPPlaceV.BOTTON && m_PlaceH == UITPPlaceH.LEFT)
        {
            UIArrow.GetComponent<Image>().overrideSprite = GetArrowSprite[2];
            UIArrow.GetComponent<RectTransform>().pivot = new Vector2(0, 0);
            UIArrow.GetComponent<RectTransform>().anchorMax = new Vector2(0, 0);
            UIArrow.GetComponent<RectTransform>().anchorMin = new Vector2(0, 0);
            UIArrow.GetComponent<RectTransform>().anchoredPosition = new Vector2(50, -5);
        }
        // 左上
        else if (m_PlaceV == UITPPlaceV.TOP && m_PlaceH == UITPPlaceH.LEFT)
        {
            UIArrow.GetComponent<Image>().overrideSprite = GetArrowSprite[0];
            UIArrow.GetComponent<RectTransform>().pivot = new Vector2(0, 1);
            UIArrow.GetComponent<RectTransform>().anchorMax = new Vector2(0, 1);
            UIArrow.GetComponent<RectTransform>().anchorMin = new Vector2(0, 1);
            UIArrow.GetComponent<RectTransform>().anchoredPosition = new Vector2(70, 16);
        }
        // 右上
        else if (m_PlaceV == UITPPlaceV.TOP && m_PlaceH == UITPPlaceH.RIGHT)
        {
            UIArrow.GetComponent<Image>().overrideSprite = GetArrowSprite[1];
            UIArrow.GetComponent<RectTransform>().pivot = new Vector2(1, 1);
            UIArrow.GetComponent<RectTransform>().anchorMax = new Vector2(1, 1);
            UIArrow.GetComponent<RectTransform>().anchorMin = new Vector2(1, 1);
            UIArrow.GetComponent<RectTransform>().anchoredPosition = new Vector2(-50, 16);
        }
        // 右下
        else if (m_PlaceV == UITPPlaceV.BOTTON && m_PlaceH == UITPPlaceH.RIGHT)
        {
            UIArrow.GetComponent<Image>().overrideSprite = GetArrowSprite[3];
            UIArrow.GetComponent<RectTransform>().pivot = new Vector2(1, 0);
            UIArrow.GetComponent<RectTransform>().anchorMax = new Vector2(1, 0);
            UIArrow.GetComponent<RectTransform>().anchorMin = new Vector2(1, 0);
            UIArrow.GetComponent<RectTransform>().anchoredPosition = new Vector2(-50, -5);
        }
    }

    /// <summary>
    /// TALK selects TalkArrow and THINK selects ThinkArrow; any other type yields null.
    /// </summary>
    Sprite[] GetArrowSprite
    {
        get
        {
            Sprite[] s = null;
            if (m_TpType == UITPTYPE.TALK)
            {
                s = TalkArrow;
            }
            if (m_TpType == UITPTYPE.THINK)
            {
                s = ThinkArrow;
            }
            return s;
        }
    }

    void Update()
    {
        // Unity's == treats a destroyed target as null, so following stops once the target is
        // gone.
        if (m_TargetGo != null)
        {
            if (m_TargetGo.GetComponent<SpriteRenderer>() != null)
            {
                DisplayPos = new Vector3(m_TargetGo.transform.position.x + m_TargetGo.GetComponent<SpriteRenderer>().sprite.bounds.size.x / 2, m_TargetGo.transform.position.y + m_TargetGo.GetComponent<SpriteRenderer>().sprite.bounds.size.y / 2, m_TargetGo.transform.position.z);
            }
            else
            {
                if (m_TargetGo.GetComponent<BoxCollider2D>() != null && m_TargetGo.GetComponent<SpriteRenderer>() == null)
                {
                    BoxCollider2D boxCollider = m_TargetGo.GetComponent<BoxCollider2D>();
                    DisplayPos = new Vector3(boxCollider.transform.position.x + boxCollider.size.x / 2, boxCollider.transform.position.y + boxCollider.size.y / 2, boxCollider.transform.position.z);

                }
            }
            UpdatePosAndArrow();
        }

    }
}
