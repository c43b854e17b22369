/*
 * Builds a fixed shop catalogue once and serves filtered lists from it. The constructor fills one
 * dictionary, keyed by product id, with nine products for each of three platform tags: "ios",
 * "android" and "normal". The three sets match in price and reward, and only the iOS set carries a
 * store product id. GetRechargeByType returns the entries whose tag equals GameConfig.platform and
 * whose numeric type matches the requested RechargeType.
 */
using System.Collections.Generic;
using UnityEngine;

public class RechargeConfig
{
    /// <summary>
    /// Backing field for instance; it stays null until the property is first read.
    /// </summary>
    static RechargeConfig m_instance;

    /// <summary>
    /// Creates one shared catalogue on first access. The constructor is public, so any other new
    /// RechargeConfig builds a separate dictionary that instance does not see.
    /// </summary>
    public static RechargeConfig instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new RechargeConfig();
            }
            return m_instance;
        }
    }
    /// <summary>
    /// Keyed by the same string as each entry's id. Assigning an existing key replaces the entry
    /// rather than throwing, so a repeated id keeps only the last value.
    /// </summary>
    public Dictionary<string, RechargeData> dataDic;
    public RechargeConfig()
    {
        dataDic = new Dictionary<string, RechargeData>();

        //--------------------------iOS--------------------------
        dataDic["CI100001"] = new RechargeData("CI100001", "新手礼包", "com.velleria.dyjh_xinshou", 1, 3, 500, 200, 0, 1, string.Empty,"ios");
        // Argument order follows the RechargeData constructor: id, name, store product id, type,
        // price, give, firstGive, normalGive, sortIndex, icon path, platform tag. Here that is
        // type 2, price 18, give 2000, firstGive 1000, sortIndex 1 and no icon.
        dataDic["CI100002"] = new RechargeData("CI100002", "高手礼包", "com.velleria.dyjh_gaoshou", 2, 18, 2000, 1000, 0, 1, string.Empty, "ios");
        dataDic["CI100003"] = new RechargeData("CI100003", "150金币", "com.velleria.dyjh_buchong", 3, 1, 150, 0, 0, 1, string.Empty, "ios");

        dataDic["CI100004"] = new RechargeData("CI100004", "跳过广告", "com.velleria.dyjh_guanggao", 4, 3, 0, 0, 0, 1, string.Empty, "ios");
        dataDic["CI100005"] = new RechargeData("CI100005", "全套攻略", "com.velleria.dyjh_gonglue", 5, 12, 0, 500, 0, 1, string.Empty, "ios");

        // The four type-6 entries share a type but get sortIndex 1 to 4 and their own icon paths.
        // The coin count in each name equals give, for example 350 for "350金币".
        dataDic["CI200001"] = new RechargeData("CI200001", "100金币", "com.velleria.dyjh_s1", 6, 1, 100, 0, 0, 1, "UI/Shop/Texture/1tb","ios");
        dataDic["CI200002"] = new RechargeData("CI200002", "350金币", "com.velleria.dyjh_s3", 6, 3, 350, 0, 0, 2, "UI/Shop/Texture/2tb", "ios");
        dataDic["CI200003"] = new RechargeData("CI200003", "750金币", "com.velleria.dyjh_s6", 6, 6, 750, 0, 0, 3, "UI/Shop/Texture/3tb", "ios");
        dataDic["CI200004"] = new RechargeData("CI200004", "1000金币", "com.velleria.dyjh_s8", 6, 8, 1000, 0, 0, 4, "UI/Shop/Texture/4tb", "ios");

        //--------------------------Android--------------------------
        dataDic["CA100001"] = new RechargeData("CA100001", "新手礼包", string.Empty, 1, 3, 500, 200, 0, 1, string.Empty, "android");
        // Same values as the iOS set but with an empty store product id; the sets differ only by
        // id prefix and platform tag.
        dataDic["CA100002"] = new RechargeData("CA100002", "高手礼包", string.Empty, 2, 18, 2000, 1000, 0, 1, string.Empty, "android");
        dataDic["CA100003"] = new RechargeData("CA100003", "150金币", string.Empty, 3, 1, 150, 0, 0, 1, string.Empty, "android");

        dataDic["CA100004"] = new RechargeData("CA100004", "跳过广告", string.Empty, 4, 3, 0, 0, 0, 1, string.Empty, "android");
        dataDic["CA100005"] = new RechargeData("CA100005", "全套攻略", string.Empty, 5, 12, 0, 500, 0, 1, string.Empty, "android");

        dataDic["CA200001"] = new RechargeData("CA200001", "100金币", string.Empty, 6, 1, 100, 0, 0, 1, "UI/Shop/Texture/1tb", "android");
        dataDic["CA200002"] = new RechargeData("CA200002", "350金币", string.Empty, 6, 3, 350, 0, 0, 2, "UI/Shop/Texture/2tb", "android");
        dataDic["CA200003"] = new RechargeData("CA200003", "750金币", string.Empty, 6, 6, 750, 0, 0, 3, "UI/Shop/Texture/3tb", "android");
        dataDic["CA200004"] = new RechargeData("CA200004", "1000金币", string.Empty, 6, 8, 1000, 0, 0, 4, "UI/Shop/Texture/4tb", "android");


        //--------------------------Normal--------------------------
        dataDic["CN100001"] = new RechargeData("CN100001", "新手礼包", string.Empty, 1, 3, 500, 200, 0, 1, string.Empty, "normal");
        dataDic["CN100002"] = new RechargeData("CN100002", "高手礼包", string.Empty, 2, 18, 2000, 1000, 0, 1, string.Empty, "normal");
        dataDic["CN100003"] = new RechargeData("CN100003", "150金币", string.Empty, 3, 1, 150, 0, 0, 1, string.Empty, "normal");

        dataDic["CN100004"] = new RechargeData("CN100004", "跳过广告", string.Empty, 4, 3, 0, 0, 0, 1, string.Empty, "normal");
        dataDic["CN100005"] = new RechargeData("CN100005", "全套攻略", string.Empty, 5, 12, 0, 500, 0, 1, string.Empty, "normal");

        dataDic["CN200001"] = new RechargeData("CN200001", "100金币", string.Empty, 6, 1, 100, 0, 0, 1, "UI/Shop/Texture/1tb", "normal");
        dataDic["CN200002"] = new RechargeData("CN200002", "350金币", string.Empty, 6, 3, 350, 0, 0, 2, "UI/Shop/Texture/2tb", "normal");
        dataDic["CN200003"] = new RechargeData("CN200003", "750金币", string.Empty, 6, 6, 750, 0, 0, 3, "UI/Shop/Texture/3tb", "normal");
        dataDic["CN200004"] = new RechargeData("CN200004", "1000金币", string.Empty, 6, 8, 1000, 0, 0, 4, "UI/Shop/Texture/4tb", "normal");

    }

    /// <summary>
    /// Scans every entry and keeps those matching both the current platform tag and the enum's
    /// integer value. The tag comparison is ordinal and case-sensitive, so "iOS" would match
    /// nothing. Result order follows Dictionary enumeration, not sortIndex, and no match yields an
    /// empty list rather than null.
    /// </summary>
    public List<RechargeData> GetRechargeByType(RechargeType type)
    {
        List<RechargeData> list = new List<RechargeData>();
        foreach (RechargeData info in dataDic.Values)
        {
            if (info.platId == GameConfig.platform && info.type == (int)type)
            {
                list.Add(info);
            }
        }
        return list;
    }



    /// <summary>
    /// True only for RechargeType.Shop and RechargeType.BuChong, false for every other type;
    /// dataDic is not consulted.
    /// </summary>
    public bool isConsume(RechargeType type)
    {
        return type == RechargeType.Shop || type == RechargeType.BuChong;
    }


}

[System.Serializable]
public class RechargeData
{
    public string id;
    public string name;
    public string chargePoint;
    /// <summary>
    /// The default of 1 is always overwritten, since the only constructor assigns type.
    /// </summary>
    public int type = 1;
    public int price;
    public int give;
    public int firstGive;
    public int normalGive;
    /// <summary>
    /// rechargeChannel, channel and payCallBack are not set by the constructor and keep their
    /// empty-string defaults.
    /// </summary>
    public string rechargeChannel = string.Empty;
    public string channel = string.Empty;
    public string payCallBack = string.Empty;
    public int sortIndex;
    public string iconPath;
    public string platId;
    public RechargeData(string id, string name, string chargePoint, int type, int price, int give, int firstGive, int normalGive, int sortIndex, string iconPath, string platId)
    {
        this.id = id;
        this.name = name;
        this.chargePoint = chargePoint;
        this.type = type;
        this.price = price;
        this.give = give;
        this.firstGive = firstGive;
        this.normalGive = normalGive;
        this.sortIndex = sortIndex;
        this.iconPath = iconPath;
        this.platId = platId;
    }

}
