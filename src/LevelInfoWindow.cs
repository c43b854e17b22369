/*
 * Shows one level's info window: its name image, description text and background image, all found
 * by level id. The start button raises onStartGameEvent with levelVO, which must be set before
 * Start runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelInfoWindow : NormalWindow
{
    Button StartBtn;
    Text DesText;
    public LevelVO levelVO;

    void Start ()
    {
        // Init comes from the NormalWindow base and runs before this window's own children are
        // looked up.
        Init();
        StartBtn = transform.FindChild("StartBtn").GetComponent<Button>();
        StartBtn.onClick.AddListener(() => 
        {
            onStartGameEvent(levelVO);
        });
        
        string id = levelVO.levelData.id;
        // overrideSprite is used here, so the image's assigned sprite stays underneath.
        transform.gameObject.transform.FindChild("NameImage").GetComponent<Image>().overrideSprite=Resources.Load<Sprite>("UI/Chapter/Texture/Name/" + id);
        transform.gameObject.transform.FindChild("NameImage").GetComponent<Image>().SetNativeSize();
        DesText = transform.gameObject.transform.FindChild("DescLb").GetComponentInChildren<Text>();
        DesText.text = levelVO.levelData.info;

        // As on the chapter tile, only the background lookup maps L000010 to L000009's image.
        if (id == "L000010")
        {
            id = "L000009";
        }
        transform.gameObject.transform.FindChild("LevelImage").GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("UI/Chapter/Texture/Bg/" + id);

       
    }

    public delegate void OnStartGameClickHDelegate(LevelVO levelVO);
    public event OnStartGameClickHDelegate onStartGameEvent;
  

}
