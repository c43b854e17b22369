/*
 * Builds one chapter-level tile from its levelVO when it starts. It loads the name and background
 * sprites by level id, then styles and wires the tile by whether the level is open. A click on an
 * open tile raises onLevelClickEvent with that same levelVO. levelVO must therefore be set before
 * Start runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChapterLevel : MonoBehaviour
{
  
    public LevelVO levelVO;

    void Start ()
    {
        string id = levelVO.levelData.id;
        
        transform.gameObject.transform.FindChild("Image").GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Chapter/Texture/Name/" + id);
        transform.gameObject.transform.FindChild("Image").GetComponent<Image>().SetNativeSize();

        // Only the background lookup swaps L000010 for L000009; the name image above already
        // loaded with the unchanged id.
        if (id == "L000010")
        {
            id = "L000009";
        }
        transform.gameObject.transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Chapter/Texture/Bg/" + id);

        Material material = null;
       
        // Open tiles get the default material, lose the BlackImage overlay and get a click
        // listener; closed tiles only turn grey and get no listener.
        if (levelVO.isOpen)
        {
            material = Resources.Load<Material>("UI/Material/Default");
            transform.gameObject.transform.FindChild("BlackImage").gameObject.SetActive(false);
            gameObject.GetComponent<Button>().onClick.AddListener(OnLevelClick);
            transform.gameObject.transform.GetComponent<Image>().material = material;

        }
        else
        {
            material = Resources.Load<Material>("UI/Material/Grey");
            transform.gameObject.transform.GetComponent<Image>().material = material;
        }
       
    }

    void Update ()
    {
	
    }
    void OnLevelClick()
    {
        onLevelClickEvent(levelVO);
    }
    public delegate void OnLevelClickDelegate(LevelVO levelVO);
    public event OnLevelClickDelegate onLevelClickEvent;
}
