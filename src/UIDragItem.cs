/*
 * A dragged item image. It moves itself under the object named Canvas, loads and scales the item
 * sprite on Start, and keeps colliderList as the objects tagged Collision that it currently
 * overlaps.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Component;

public class UIDragItem : MonoBehaviour {

    public ItemVO itemVO;
    
    //原点物体
    public GameObject originGameObject;
    //碰撞到当前物体集合
    public List<GameObject> colliderList = new List<GameObject>();
    
    void Awake() {
        gameObject.transform.SetParent(GameObject.Find("Canvas").transform);
        gameObject.transform.localScale = Vector3.one;
    }

    // Use this for initialization
    void Start()
    {
        Sprite sp = Resources.Load<Sprite>(itemVO.itemData.imagePath);
        gameObject.GetComponent<Image>().sprite = (sp);
        gameObject.GetComponent<Image>().SetNativeSize();
        // Scales the native-size sprite to fit 217.6 units, the same way RewardWindow fits its
        // image to UIConfig.ITEM_SIZE.
        float imageSize = Util.AdapterSize(gameObject.transform as RectTransform, 217.6f);
        gameObject.transform.localScale = new Vector3(imageSize, imageSize, imageSize);
    }

    // Update is called once per frame
    void Update()
    {
    }

    //碰撞进入
    void OnTriggerEnter2D(Collider2D collision)
    {
        // Only objects tagged Collision are added, each at most once, so the list holds what is
        // overlapping now.
        if (collision.gameObject.tag == "Collision"
    && !colliderList.Contains(collision.gameObject)
    )
        {
            colliderList.Add(collision.gameObject);
        }
    }


    //碰撞出去
    void OnTriggerExit2D(Collider2D collision)
    {
        // Removal ignores the tag, because untagged objects never enter the list.
        if (colliderList.Contains(collision.gameObject))
        {
            colliderList.Remove(collision.gameObject);
        }
    }
}
