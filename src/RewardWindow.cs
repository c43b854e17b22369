/*
 * Shows a reward popup for one item. On Start it builds an image of the item inside ItemPanel that
 * ignores raycasts and is scaled to UIConfig.ITEM_SIZE, and adds its name, an endlessly rotating
 * Guang effect and a count label. The first pointer trigger passes the item and that image to
 * onReward, then disposes the window.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Component;

public class RewardWindow : BaseWindow
{

    public ItemVO itemVO;
    //奖励道具
    private GameObject m_rewardItem;

    public RewardWindowDelegate.onReward onReward;

    public RewardWindow()
    {
    }
    // Use this for initialization
    void Start()
    {

        Init();

        this.gameObject.AddComponent<EventTriggerListener>().onTrigger = this.onTrigger;

        Sprite sp = Resources.Load<Sprite>(itemVO.itemData.imagePath);

        m_rewardItem = new GameObject(itemVO.entityId);
        m_rewardItem.AddComponent<Image>().sprite = sp;
        m_rewardItem.GetComponent<Image>().SetNativeSize();
        // With raycastTarget off, the image does not take pointer events away from the window's
        // own trigger.
        m_rewardItem.GetComponent<Image>().raycastTarget = false;

        m_rewardItem.transform.SetParent(this.gameObject.transform.FindChild("ItemPanel").transform);
        m_rewardItem.transform.localPosition = Vector3.zero;
        // AdapterSize returns a scale factor for fitting the native-size image to ITEM_SIZE.
        float imageSize = Util.AdapterSize(m_rewardItem.transform as RectTransform, UIConfig.ITEM_SIZE);
        m_rewardItem.transform.localScale = new Vector3(imageSize, imageSize, imageSize);

        this.gameObject.transform.FindChild("NameLb").GetComponent<Text>().text = "获得<color=#ffa500ff>" + itemVO.itemData.name + "</color>";
        // SetUpdate(true) keeps the rotation running even when Time.timeScale is zero, and
        // SetLoops(-1) repeats it forever.
        this.gameObject.transform.FindChild("Guang").DOLocalRotate(new Vector3(0, 0, 360), 3, RotateMode.FastBeyond360).SetLoops(-1).SetUpdate(true);

        this.gameObject.transform.FindChild("NumLb").GetComponent<Text>().text = "x" + itemVO.num;
        if (itemVO.num == 1)
        {
            this.gameObject.transform.FindChild("NumLb").gameObject.SetActive(false);
        }
    }

    private void onTrigger(EventTriggerListener.OnTriggerType triggerType, UnityEngine.EventSystems.PointerEventData eventData)
    {
        // Turning off the window's raycast target stops further triggers. The image is handed to
        // onReward, and the reference is dropped before Dispose.
        this.gameObject.GetComponent<Image>().raycastTarget = false;
        if (onReward != null)
        {
            onReward(itemVO, m_rewardItem);
        }
        m_rewardItem = null;
        Dispose();
    }
}
