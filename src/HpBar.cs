/*
 * Shows one HpData record as a bar. Start applies the scale, finds four children by name, writes
 * the two name labels once, then calls UpdateView to set the fill and the "hp/hpMax" text. Call
 * UpdateView again after hpData changes, and only after Start has found the children. NqData is a
 * separate plain record with its own defaults.
 */
using UnityEngine;



using UnityEngine.UI;



public class HpBar : MonoBehaviour

{

    public HpData hpData;

    public float scale = 1f;



    Image m_HpBarProgress;

    Text m_NameLb;

    Text m_HpNameLb;

    Text m_HpLb;



    void Awake()

    {



    }



    // Use this for initialization

    void Start()

    {

        gameObject.transform.localScale = new Vector3(scale, scale, scale);



        m_HpBarProgress = gameObject.transform.FindChild("HpBarProgress").GetComponent<Image>();

        m_NameLb = gameObject.transform.FindChild("NameLb").GetComponent<Text>();

        m_HpNameLb = gameObject.transform.FindChild("HpNameLb").GetComponent<Text>();

        m_HpLb = gameObject.transform.FindChild("HpLb").GetComponent<Text>();



        m_NameLb.text = hpData.name;

        m_HpNameLb.text = hpData.hpName;



        UpdateView();



    }



    public void UpdateView()

    {



        // Float division, so an hp of 30 out of 100 gives a fillAmount of 0.3. Image clamps
        // fillAmount to 0..1, so hp above hpMax shows a full bar.
        float percent = hpData.hp / hpData.hpMax;



        m_HpBarProgress.fillAmount = percent;

        // The label is rebuilt from the raw floats, for example "30/100".
        m_HpLb.text = hpData.hp + "/" + hpData.hpMax;



    }



    public float sizeWidth

    {

        get

        {

            return (gameObject.transform as RectTransform).sizeDelta.x * scale;

        }

    }



    public float sizeHeight

    {

        get

        {

            return (gameObject.transform as RectTransform).sizeDelta.y * scale;

        }

    }

}



public class HpData

{

    public string name = string.Empty;

    public string hpName = "内力";

    public float hpMax = 100;

    public float hp = 100;

    public string headImagePath =string.Empty;

}



public class NqData

{

    public float nq = 0;

    public string nqName = "怒气";

    public float nqMax = 5;

}
