/*
 * Builds a fixed catalogue of 25 levels, L000000 through L000024, as LevelData objects keyed by
 * level id. Each LevelData holds its items as ItemData, its previous and next level ids, and
 * optionally a count per item id. The constructor creates and stores every level first, then calls
 * AddHintData, AddInfo and AddMusic. Those three methods look levels up by id, so they can only
 * run after all entries exist. Callers reach the table through the lazily created instance
 * property.
 */
using System.Collections.Generic;

/// <summary>
/// Holds every level's setup in memory, filled in by code rather than loaded from a file; changing
/// a level means editing the matching region below.
/// </summary>
public class LevelConfig
{
	/// <summary>
	/// Set on the first read of instance and returned unchanged on every later read.
	/// </summary>
	private static LevelConfig m_instance;

	/// <summary>
	/// Keys are level ids such as "L000003", and each key matches the id field of its LevelData.
	/// Writing through the indexer replaces an existing entry instead of throwing, so a repeated id
	/// would silently overwrite the earlier level.
	/// </summary>
	public Dictionary<string, LevelData> levelDataDic;

	/// <summary>
	/// Every region follows the same order: create the LevelData, set preLevelId and nextLevelId,
	/// add items, then store it. The hint, info and music passes at the end assume all 25 ids are
	/// already in the dictionary.
	/// </summary>
	public LevelConfig ()
	{
		// Created before any region runs, because each region writes into it.
		levelDataDic = new Dictionary<string, LevelData> ();
		#region L000000
		// The only level created with type "guide"; every other level passes "normal".
		var checkDanger = new LevelData("L000000", 0, "guide");
		// "-1" is the value these links use when there is no neighbouring level. L000000 has "-1"
		// on both sides, although L000001 names it as its previous level.
		checkDanger.preLevelId = "-1";
		checkDanger.nextLevelId = "-1";
		// Passing string.Empty as the second argument leaves the item's reference id blank. The
		// image path is built from the level id, so here it becomes
		// "Level/L000000/Texture/jinggai". The path has no file extension.
		checkDanger.allItemDic ["B000001"] = new ItemData ("B000001", string.Empty, "Level/" + checkDanger.id + "/Texture/jinggai", "窨井盖");
		levelDataDic [checkDanger.id] = checkDanger;
		#endregion

		#region L000001
		var dingshen = new LevelData ("L000001", 1, "normal");
		dingshen.preLevelId = "L000000";
		dingshen.nextLevelId = "L000002";
		// Item ids follow the pattern B + two-digit level number + three-digit serial. They are
		// keys only inside this level's own allItemDic, so the same id may appear in another level
		// without clashing.
		dingshen.allItemDic ["B001001"] = new ItemData ("B001001", string.Empty, "Level/" + dingshen.id + "/Texture/book", "玉女心经");
		levelDataDic [dingshen.id] = dingshen;
		#endregion

		#region L000002
		var zhonghe = new LevelData ("L000002", 2, "normal");
		zhonghe.preLevelId = "L000001";
		zhonghe.nextLevelId = "L000003";
		zhonghe.allItemDic ["B002001"] = new ItemData ("B002001", string.Empty, "Level/" + zhonghe.id + "/Texture/Book", "乾坤大挪移");
		levelDataDic [zhonghe.id] = zhonghe;
		#endregion

		#region L000003
		var wollet = new LevelData ("L000003", 3, "normal");
		wollet.preLevelId = "L000002";
		wollet.nextLevelId = "L000004";
		wollet.allItemDic ["B003001"] = new ItemData ("B003001", string.Empty, "Level/" + wollet.id + "/Texture/Money/Money", "真皮钱袋");
		levelDataDic [wollet.id] = wollet;
		#endregion

		#region L000004
		var officeD = new LevelData ("L000004", 4, "normal");
		officeD.preLevelId = "L000003";
		officeD.nextLevelId = "L000005";
		officeD.allItemDic ["B004001"] = new ItemData ("B004001", string.Empty, "Level/" + officeD.id + "/Texture/fuzi", "邢天斧");
		officeD.allItemDic ["B004002"] = new ItemData ("B004002", string.Empty, "Level/" + officeD.id + "/Texture/guandao", "青龙偃月刀");
		officeD.allItemDic ["B004003"] = new ItemData ("B004003", string.Empty, "Level/" + officeD.id + "/Texture/jian", "倚天剑");
		officeD.allItemDic ["B004004"] = new ItemData ("B004004", string.Empty, "Level/" + officeD.id + "/Texture/qiandai", "真皮钱袋");
		levelDataDic [officeD.id] = officeD;
		#endregion

		#region L000005
		var officeX = new LevelData("L000005", 5, "normal");
		officeX.preLevelId = "L000004";
		officeX.nextLevelId = "L000006";
		// This level's paths are written out literally with L000004. Its items therefore reuse
		// textures from the previous level's folder, not from a folder named after this level.
		officeX.allItemDic ["B005001"] = new ItemData ("B005001", "Weapon1", "Level/L000004/Texture/jian", "倚天剑");
		officeX.allItemDic ["B005002"] = new ItemData ("B005002", "Weapon2", "Level/L000004/Texture/dadao", "血饮刀");
		officeX.allItemDic ["B005003"] = new ItemData ("B005003", "Weapon3", "Level/L000004/Texture/fuzi", "邢天斧");
		// The last three weapons leave out the name argument, so their name takes the constructor
		// default "". Only this level sets a non-empty reference id on its items.
		officeX.allItemDic ["B005004"] = new ItemData ("B005004", "Weapon11", "Level/L000004/Texture/changqiang");
		officeX.allItemDic ["B005005"] = new ItemData ("B005005", "Weapon21", "Level/L000004/Texture/guandao");
		officeX.allItemDic ["B005006"] = new ItemData ("B005006", "Weapon31", "Level/L000004/Texture/tiegun");
		levelDataDic [officeX.id] = officeX;
		#endregion

		#region L000006
		var backusA = new LevelData("L000006", 6, "normal");
		backusA.preLevelId = "L000005";
		backusA.nextLevelId = "L000007";
		// The fifth argument is a sound path under "sfx/Sound/<level id>/". Items that leave it
		// out get "" for sound.
		backusA.allItemDic ["B006001"] = new ItemData ("B006001", string.Empty, "Level/" + backusA.id + "/Texture/StageA/shitou", "小石子", "sfx/Sound/L000006/获取石块");
		backusA.allItemDic ["B006002"] = new ItemData ("B006002", string.Empty, "Level/" + backusA.id + "/Texture/StageA/qianbao", "真皮钱袋", "sfx/Sound/L000006/硬币声");
		backusA.allItemDic ["B006003"] = new ItemData ("B006003", string.Empty, "Level/" + backusA.id + "/Texture/StageA/xiaodao", "小刀：红莲天舞", "sfx/Sound/L000006/获取刀");
		backusA.allItemDic ["B006004"] = new ItemData ("B006004", string.Empty, "Level/" + backusA.id + "/Texture/StageA/gutou", "筒子骨", "sfx/Sound/L000006/拾取骨头");
		levelDataDic [backusA.id] = backusA;
		#endregion

		#region L000007
		var backusB = new LevelData("L000007", 7, "normal");
		backusB.preLevelId = "L000006";
		backusB.nextLevelId = "L000008";
		backusB.allItemDic ["B007001"] = new ItemData ("B007001", string.Empty, "Level/" + backusB.id + "/Texture/StageA/qingwa", "青蛙");
		// Uses L000006's stone texture directly, while its sound path stays under L000007.
		backusB.allItemDic ["B007002"] = new ItemData ("B007002", string.Empty, "Level/L000006/Texture/StageA/shitou", "小石子", "sfx/Sound/L000007/获取石块");
		backusB.allItemDic ["B007003"] = new ItemData ("B007003", string.Empty, "Level/" + backusB.id + "/Texture/StageB/yaoshi", "钥匙", "sfx/Sound/L000007/获得钥匙");
		// firstItemDic maps an item id to an integer, here 3 for the frog item. Only three levels
		// set any entry: L000007, L000013 and L000014.
		backusB.firstItemDic ["B007001"] = 3;
		levelDataDic [backusB.id] = backusB;
		#endregion

		#region L000008
		var backusC = new LevelData("L000008", 8, "normal");
		backusC.preLevelId = "L000007";
		backusC.nextLevelId = "L000009";
		backusC.allItemDic ["B008001"] = new ItemData ("B008001", string.Empty, "Level/" + backusC.id + "/Texture/StageA/dianlazhuyong", "火折子", "sfx/Sound/L000008/捡起火折子");
		backusC.allItemDic ["B008002"] = new ItemData ("B008002", string.Empty, "Level/" + backusC.id + "/Texture/StageA/guahua", "挂画：潇湘图", "sfx/Sound/L000008/收起画");
		backusC.allItemDic ["B008003"] = new ItemData ("B008003", string.Empty, "Level/" + backusC.id + "/Texture/StageA/lingdang", "铃铛", "sfx/Sound/L000008/铃铛音效");
		backusC.allItemDic ["B008004"] = new ItemData ("B008004", string.Empty, "Level/" + backusC.id + "/Texture/StageA/shu", "教科书", "sfx/Sound/L000008/获得书本");
		backusC.allItemDic ["B008005"] = new ItemData ("B008005", string.Empty, "Level/" + backusC.id + "/Texture/StageB/baoshi", "命根子隔壁：左", "sfx/Sound/L000008/获取宝石");
		levelDataDic [backusC.id] = backusC;
		#endregion

		#region L000009
		var backusD = new LevelData("L000009", 9, "normal");
		backusD.preLevelId = "L000008";
		backusD.nextLevelId = "L000010";
		// Stored with no items, so its allItemDic stays empty rather than null. L000020 is the
		// same.
		levelDataDic [backusD.id] = backusD;
		#endregion

		#region L000010
		var backusE = new LevelData("L000010", 10, "normal");
		backusE.preLevelId = "L000009";
		backusE.nextLevelId = "L000011";
		// The key "B011001" is also used in L000011. The two levels have separate dictionaries, so
		// the entries do not collide.
		backusE.allItemDic ["B011001"] = new ItemData ("B011001", string.Empty, "Level/" + backusE.id + "/Texture/baoshi", "命根子隔壁：右", "sfx/Sound/L000010/捡起宝石");
		levelDataDic [backusE.id] = backusE;
		#endregion

		#region L000011
		var kitchenE = new LevelData("L000011", 11, "normal");
		kitchenE.preLevelId = "L000010";
		kitchenE.nextLevelId = "L000012";
		kitchenE.allItemDic ["B011001"] = new ItemData ("B011001", string.Empty, "Level/" + kitchenE.id + "/Texture/StageA/shaizi", "骰子", "sfx/Sound/L000011/获得骰子");
		kitchenE.allItemDic ["B011002"] = new ItemData ("B011002", string.Empty, "Level/" + kitchenE.id + "/Texture/StageA/tongqian", "铜板", "sfx/Sound/L000011/拾取或者交易硬币");
		kitchenE.allItemDic ["B011003"] = new ItemData ("B011003", string.Empty, "Level/" + kitchenE.id + "/Texture/StageB/jiuping", "女儿红");
		kitchenE.allItemDic ["B011004"] = new ItemData ("B011004", string.Empty, "Level/" + kitchenE.id + "/Texture/StageA/baojian", "倚天剑");
		kitchenE.allItemDic ["B011005"] = new ItemData ("B011005", string.Empty, "Level/" + kitchenE.id + "/Texture/StageA/guwa", "骨蛙");
		kitchenE.allItemDic ["B011006"] = new ItemData ("B011006", string.Empty, "Level/" + kitchenE.id + "/Texture/StageA/huaping", "花瓶");
		levelDataDic [kitchenE.id] = kitchenE;
		#endregion

		#region L000012
		var pool = new LevelData("L000012", 12, "normal");
		pool.preLevelId = "L000011";
		pool.nextLevelId = "L000013";
		pool.allItemDic ["B012001"] = new ItemData ("B012001", string.Empty, "Level/" + pool.id + "/Texture/StageA/qingting", "双眼皮蜻蜓", "sfx/Sound/L000012/获得物品");
		levelDataDic [pool.id] = pool;
		#endregion

		#region L000013
		var door = new LevelData("L000013", 13, "normal");
		door.preLevelId = "L000012";
		door.nextLevelId = "L000014";
		door.allItemDic ["B013001"] = new ItemData ("B013001", string.Empty, "Level/" + door.id + "/Texture/yinpiao", "残缺银票");
		door.allItemDic ["B013002"] = new ItemData ("B013002", string.Empty, "Level/" + door.id + "/Texture/paizi", "玉牌：黄龙玉");
		door.allItemDic ["B013003"] = new ItemData ("B013003", string.Empty, "Level/" + door.id + "/Texture/yinzi", "银子");
		// Sets the count for the torn banknote item to 1. It is the only firstItemDic value here
		// other than 3.
		door.firstItemDic ["B013001"] = 1;
		levelDataDic [door.id] = door;
		#endregion

		#region L000014
		var backusF = new LevelData("L000014", 14, "normal");
		backusF.preLevelId = "L000013";
		backusF.nextLevelId = "L000015";
		backusF.allItemDic ["B014001"] = new ItemData ("B014001", string.Empty, "Level/" + backusF.id + "/Texture/FeiBiao", "飞镖");
		backusF.allItemDic ["B014002"] = new ItemData ("B014002", string.Empty, "Level/" + backusF.id + "/Texture/pingguo", "新疆苏克");
		backusF.allItemDic ["B014003"] = new ItemData ("B014003", string.Empty, "Level/" + backusF.id + "/Texture/qingwa", "青蛙");
		backusF.allItemDic ["B014004"] = new ItemData ("B014004", string.Empty, "Level/" + backusF.id + "/Texture/shale", "瓦砾", "sfx/Sound/L000014/捡瓦砾石子石头音效");
		backusF.allItemDic ["B014005"] = new ItemData ("B014005", string.Empty, "Level/" + backusF.id + "/Texture/shitou", "石块", "sfx/Sound/L000014/捡瓦砾石子石头音效");
		backusF.allItemDic ["B014006"] = new ItemData ("B014006", string.Empty, "Level/" + backusF.id + "/Texture/shizi", "石子", "sfx/Sound/L000014/捡瓦砾石子石头音效");
		backusF.firstItemDic ["B014001"] = 3;
		levelDataDic [backusF.id] = backusF;
		#endregion

		#region L000015
		var brother = new LevelData("L000015", 15, "normal");
		brother.preLevelId = "L000014";
		brother.nextLevelId = "L000016";
		brother.allItemDic ["B015001"] = new ItemData ("B015001", string.Empty, "Level/" + brother.id + "/Texture/StageB/skill_2", "剑法：破剑式");
		brother.allItemDic ["B015002"] = new ItemData ("B015002", string.Empty, "Level/" + brother.id + "/Texture/StageB/skill_1", "剑法：破刀式");
		brother.allItemDic ["B015003"] = new ItemData ("B015003", string.Empty, "Level/" + brother.id + "/Texture/StageB/skill_3", "剑法：破掌式");
		levelDataDic [brother.id] = brother;
		#endregion

		#region L000016
		var cave = new LevelData("L000016", 16, "normal");
		cave.preLevelId = "L000015";
		cave.nextLevelId = "L000017";
		cave.allItemDic ["B016001"] = new ItemData ("B016001", string.Empty, "Level/" + cave.id + "/Texture/QingWa", "青蛙");
		cave.allItemDic ["B016002"] = new ItemData ("B016002", string.Empty, "Level/" + cave.id + "/Texture/ZhiZhuWang", "蜘蛛网");
		// Assigns the same value already set two lines above, so the link stays "L000017".
		cave.nextLevelId = "L000017";
		levelDataDic [cave.id] = cave;
		#endregion

		#region L000017
		var backusH = new LevelData("L000017", 17, "normal");
		backusH.preLevelId = "L000016";
		backusH.nextLevelId = "L000018";
		backusH.allItemDic ["B017001"] = new ItemData ("B017001", string.Empty, "Level/" + backusH.id + "/Texture/fangdajing", "透镜");
		backusH.allItemDic ["B017002"] = new ItemData ("B017002", string.Empty, "Level/" + backusH.id + "/Texture/pobu", "碎片");
		backusH.allItemDic ["B017003"] = new ItemData ("B017003", string.Empty, "Level/" + backusH.id + "/Texture/yexingyi", "夜行衣");
		backusH.allItemDic ["B017004"] = new ItemData ("B017004", string.Empty, "Level/" + backusH.id + "/Texture/xianglian", "挂坠");
		backusH.allItemDic ["B017005"] = new ItemData ("B017005", string.Empty, "Level/" + backusH.id + "/Texture/book", "《波弱波弱蜜宝典》", "sfx/Sound/L000017/获得与交出经书音效");
		backusH.allItemDic ["B017006"] = new ItemData ("B017006", string.Empty, "Level/" + backusH.id + "/Texture/book_zhen", "《波若波若蜜宝典》", "sfx/Sound/L000017/获得与交出经书音效");
		levelDataDic [backusH.id] = backusH;
		#endregion

		#region  L000018
		var backusI = new LevelData("L000018", 18, "normal");
		backusI.preLevelId = "L000017";
		backusI.nextLevelId = "L000019";
		backusI.allItemDic ["B018001"] = new ItemData ("B018001", string.Empty, "Level/" + backusI.id + "/Texture/qianbao", "真皮钱袋");
		levelDataDic [backusI.id] = backusI;
		#endregion

		#region L000019
		var BufuPu = new LevelData("L000019", 19, "normal");
		// Both links are set on one line. The chain still runs L000018 → L000019 → L000020.
		BufuPu.preLevelId = "L000018";		BufuPu.nextLevelId = "L000020";
		BufuPu.allItemDic ["B019001"] = new ItemData ("B019001", string.Empty, "Level/" + BufuPu.id + "/Texture/Cai_1", "熟牛肉");
		BufuPu.allItemDic ["B019002"] = new ItemData ("B019002", string.Empty, "Level/" + BufuPu.id + "/Texture/Cai_2", "菜");
		BufuPu.allItemDic ["B019003"] = new ItemData ("B019003", string.Empty, "Level/" + BufuPu.id + "/Texture/Cai_3", "陈年女儿红");
		BufuPu.allItemDic ["B019004"] = new ItemData ("B019004", string.Empty, "Level/" + BufuPu.id + "/Texture/copper", "铜板");
		BufuPu.allItemDic ["B019005"] = new ItemData ("B019005", string.Empty, "Level/" + BufuPu.id + "/Texture/jiu", "竹叶青");
		BufuPu.allItemDic ["B019006"] = new ItemData ("B019006", string.Empty, "Level/" + BufuPu.id + "/Texture/FeiBiao", "飞刀：星移");
		levelDataDic [BufuPu.id] = BufuPu;
		#endregion

		#region L000020
		var Street = new LevelData("L000020", 20, "normal");
		// Street gets links but no items, so its allItemDic is empty.
		Street.preLevelId = "L000019";Street.nextLevelId = "L000021";
		levelDataDic [Street.id] = Street;
		#endregion

		#region L000021
		var Wild = new LevelData("L000021", 21, "normal");
		Wild.preLevelId = "L000020";Wild.nextLevelId = "L000022";
		Wild.allItemDic ["B021001"] = new ItemData ("B021001", string.Empty, "Level/" + Wild.id + "/Texture/jiu", "烧刀子酒");
		Wild.allItemDic ["B021002"] = new ItemData ("B021002", string.Empty, "Level/" + Wild.id + "/Texture/branchwater", "清水");
		Wild.allItemDic ["B021003"] = new ItemData ("B021003", string.Empty, "Level/" + Wild.id + "/Texture/poison", "土黄色药汤");
		Wild.allItemDic ["B021004"] = new ItemData ("B021004", string.Empty, "Level/" + Wild.id + "/Texture/soup", "淡棕色药汤");
		Wild.allItemDic ["B021005"] = new ItemData ("B021005", string.Empty, "Level/" + Wild.id + "/Texture/wallet", "真皮钱袋");
		Wild.allItemDic ["B021006"] = new ItemData ("B021006", string.Empty, "Level/" + Wild.id + "/Texture/renshen", "人参");
		Wild.allItemDic ["B021007"] = new ItemData ("B021007", string.Empty, "Level/" + Wild.id + "/Texture/yeguo", "野果");
		Wild.allItemDic ["B021008"] = new ItemData ("B021008", string.Empty, "Level/" + Wild.id + "/Texture/herb", "草药");
		Wild.allItemDic ["B021009"] = new ItemData ("B021009", string.Empty, "Level/" + Wild.id + "/Texture/powder", "中药粉末");
		levelDataDic [Wild.id] = Wild;
		#endregion

		#region L000022
		var InnXi = new LevelData("L000022", 22, "normal");
		InnXi.preLevelId = "L000021";		InnXi.nextLevelId = "L000023";
		InnXi.allItemDic ["B022001"] = new ItemData ("B022001", string.Empty, "Level/" + InnXi.id + "/Texture/huxinjing", "护心镜：斗转");
		levelDataDic [InnXi.id] = InnXi;
		#endregion

		#region L000023
		var SmallHill = new LevelData("L000023", 23, "normal");
		SmallHill.preLevelId = "L000022";		SmallHill.nextLevelId = "L000024";
		SmallHill.allItemDic ["B023001"] = new ItemData ("B023001", string.Empty, "Level/" + SmallHill.id + "/Texture/bough_1", "树枝");
		SmallHill.allItemDic ["B023002"] = new ItemData ("B023002", string.Empty, "Level/" + SmallHill.id + "/Texture/bough_2", "带鸟巢的树枝");
		// Same texture and name as B023001, but a different key, so both entries stay in the
		// dictionary as separate items.
		SmallHill.allItemDic ["B023003"] = new ItemData ("B023003", string.Empty, "Level/" + SmallHill.id + "/Texture/bough_1", "树枝");
		levelDataDic [SmallHill.id] = SmallHill;
		#endregion

		#region L000024
		var ControlRoom = new LevelData("L000024", 24, "normal");
		// The last level in the chain: its nextLevelId is "-1", not an id. So following
		// nextLevelId from L000001 visits each level up to L000024 and then reaches "-1".
		ControlRoom.preLevelId = "L000023";		ControlRoom.nextLevelId = "-1";
		ControlRoom.allItemDic ["B024001"] = new ItemData ("B024001", string.Empty, "Level/" + ControlRoom.id + "/Texture/Quite", "静字帖");
		ControlRoom.allItemDic ["B024002"] = new ItemData ("B024002", string.Empty, "Level/" + ControlRoom.id + "/Texture/Frog", "青蛙");
		ControlRoom.allItemDic ["B024003"] = new ItemData ("B024003", string.Empty, "Level/" + ControlRoom.id + "/Texture/yao", "药瓶");
		levelDataDic [ControlRoom.id] = ControlRoom;
		#endregion

		// These run after every level is stored because they index levelDataDic directly. Calling
		// them before a region runs would throw KeyNotFoundException for that region's id.
		AddHintData();
		AddInfo();
		AddMusic();
	}

	/// <summary>
	/// The first read runs the full constructor, building all 25 levels with their hints, info and
	/// music. Later reads return the same object. The constructor is also public, so new
	/// LevelConfig() builds a separate copy that instance does not return.
	/// </summary>
	public static LevelConfig instance {
		get {
			// The null check is the only guard around creation, and nothing in this code ever
			// resets m_instance to null.
			if (m_instance == null) {
				m_instance = new LevelConfig ();
			}
			return m_instance;
		}
	}

	/// <summary>
	/// Gives every level exactly three hint strings, in order. The code sets no other length, so a
	/// reader of hintTexts can rely on indexes 0 to 2 existing after construction.
	/// </summary>
	void AddHintData() {
		// Replaces the array outright; nothing set hintTexts before this, so it was null until
		// this line.
		levelDataDic["L000000"].hintTexts = new string[3]{"先拾取地方的盾牌！","再把盾牌从道具拦里拖到角色脸上！","按照前面去做必定成功！"};
		levelDataDic["L000001"].hintTexts = new string[3]{"你认为出去的方法都是错的！","玉女心经是障眼法！","重点是左边那个门！"};
		levelDataDic["L000002"].hintTexts = new string[3]{"如果大挪移有用，就不会有骷髅了！","注意老鼠说的话！","出口在你的下面！"};
		levelDataDic["L000003"].hintTexts = new string[3]{"点击角色腰部！","获得钱包后，再去敲门！","把钱包给他就O了！"};
		levelDataDic["L000004"].hintTexts = new string[3]{"选一把自认为可以战胜他的武器！","点击角色腰部！","当他拾取钱包的时候，把武器拖给张有忌！"};
		levelDataDic["L000005"].hintTexts = new string[3]{"选择斧头才是对的！","等乌云过去他那附近！","把武器拖给张有忌！"};
		levelDataDic["L000006"].hintTexts = new string[3]{"乌鸦下面有东西！","注意仔细搜索草丛！","好好利用小刀跟骨头！"};
		levelDataDic["L000007"].hintTexts = new string[3]{"利用青蛙引开他的视线！","仔细搜索草丛!","好好利用小青蛙！"};
		levelDataDic["L000008"].hintTexts = new string[3]{"先要想办法让蜡烛照样房间！","进入洞口前，要关闭警报器！","好好利用书本！"};
		// Each element is a separate hint, so index 2 here is the third hint shown for L000009.
		levelDataDic["L000009"].hintTexts = new string[3]{"不要碰到守卫！","找到出口，另外，不需要购买提示3，因为无可奉告！","真的是无可奉告啊，手残的话建议直接跳过！"};
		levelDataDic["L000010"].hintTexts = new string[3]{"摆脱你的惯性思维!","注意开关的使用时机！","先使用开关，在去拿宝石！"};
		levelDataDic["L000011"].hintTexts = new string[3]{"用骰子可以和酒鬼叔叔赌博，有惊喜！","捡到钱可以给酒鬼叔叔滴……","注意时机，不要让师傅跑了！"};
		levelDataDic["L000012"].hintTexts = new string[3]{"好好跟在师傅后面肯定是错的！","青蛙喜欢吃什么呢？","把双眼皮蜻蜓放在荷叶上！"};
		levelDataDic["L000013"].hintTexts = new string[3]{"好好排队换银票是肯定行不通的！","右边还有一个房间，请注意！","注意到泡妞的公子哥没？趁他心花怒放的时候偷袭他，有收获！"};
		levelDataDic["L000014"].hintTexts = new string[3]{"本关容易，并且有多种过关方式，都有不同的动画结局噢。","小青蛙是关键！","那扇门可以打开，赶紧给小师弟送礼吧！"};
		levelDataDic["L000015"].hintTexts = new string[3]{"好好学习墙壁上的武功秘籍！","要仔细注意师傅用的武器是什么。另外，不要购买提示3，因为无可奉告！","无可奉告！"};
		levelDataDic["L000016"].hintTexts = new string[3]{"注意要比师傅更快冷静下来！","用手赶走苍蝇！","好好利用小青蛙跟蜘蛛网！"};
		levelDataDic["L000017"].hintTexts = new string[3]{"小偷估计是最善良的人！","注意拾取道具识别小偷！","小偷说的话必定是假话！"};
		levelDataDic["L000018"].hintTexts = new string[3]{"跟谁交流都不对！","注意人物介绍！","人穷志短，帮他们付钱吧！"};
		levelDataDic["L000019"].hintTexts = new string[3]{"打工才有钱拿！","适当的花点小钱打探下消息！","窈窕淑女，君子好酒！！"};
		levelDataDic["L000020"].hintTexts = new string[3]{"不要点小孩子，你会后悔的！","集中注意力对付对手一个人！","或许是一个意想不到的结尾"};
		levelDataDic["L000021"].hintTexts = new string[3]{"小妹妹病了……需要治疗……","治疗需要药物，请注意收集。","酒不能做药引！"};
		levelDataDic["L000022"].hintTexts = new string[3]{"千万不可击毙对方……","一般放过坏人，坏人会继续杀你，此时击杀坏人才是正规桥段！","摸摸路人，看看他们藏了什么宝贝！"};
		levelDataDic["L000023"].hintTexts = new string[3]{"不要去碰NPC！","不要惹怒鸟妈妈。","好好的搜集树枝，进行改造！"};
		levelDataDic["L000024"].hintTexts = new string[3]{"小师弟喜欢什么你懂得！","打坐可以入静！","关卡的开局很关键！"};
	}

	/// <summary>
	/// Sets each level's info text, one assignment per level id in the same 0–24 order. A level id
	/// missing from levelDataDic would make its line throw.
	/// </summary>
	void AddInfo() {
		levelDataDic["L000000"].info = "张有忌亲授如何快速过关！";
		levelDataDic["L000001"].info = "夏日炎炎，就连一向自我标榜举世冷静无双的张有忌，都难以隐藏自己内心的躁动，于是他向姑姑请教了一番静心的方法，独自在石室中练习。";
		levelDataDic["L000002"].info = "张有忌打坐入了忘我状态，不知身外已经沧海桑田，20年过去，当他打坐完成时，发现周围都变了模样，石室的外观也大有改动，突然他眉头一皱，发现情况不对，自己无法从石室脱身了。";
		levelDataDic["L000003"].info = "顺利从石室脱身后，他决定回自己故乡，去看看以前的家，却发现物是人非，以前的宅院早已被一大户人家占据，但是他还是想看看故园的山，故园的水，祖上的流传下来的宝石连同着与家人们的记忆，所以他决心偷偷潜入进去。";
		levelDataDic["L000004"].info = "闹市上，一胖子在表现着自己的看家技能，张有忌在咕哝着说了声：无趣，之后被胖子听见，于是邀他上台子要求比试一番。";
		// Some texts contain "\n", so info can span more than one line when displayed.
		levelDataDic["L000005"].info = "胖子内心非常不服，大声说道：卑鄙小人，胆敢用暗器，尔辈能否与我正面切磋。\n在台下群众的呼声中，张有忌不得不硬着头皮与胖子进行第二场较量。";
		levelDataDic["L000006"].info = "张有忌成功潜入了故园外墙，他发现，自家重要的休息场所都有门卫把守，进入有一定的障碍。\n但男子汉大丈夫做事要狠，要准，张有忌这么安慰着自己，决心一定要一探究竟。";
		levelDataDic["L000007"].info = "张有忌看了自己家的故园并且发现祖传宝石丢失，灰心丧气，准备离去，却发现院子里加强了巡逻，强突是不行了，那么只有智取！\n远方走来了一个胖乎乎的巡逻队员，时间紧迫，他要行动了。";
		levelDataDic["L000008"].info = "张有忌没在自家找到祖传宝石，但是听闻隔壁村的张员外家之前来个他们家，并且带走了祖传宝石。恰逢员外外出办事带走了一些仆人，家里防卫薄弱，在多次考察之后，张有忌决心还是拿回自家两颗宝石，毕竟祖宗传下来的宝贝和命根子的隔壁一样，丢不得，丢不得。";
		levelDataDic["L000009"].info = "找到红宝石之后，张有忌偷偷在墙角的草丛中躲了起来，听守卫聊起了关于宝石的八卦，在八卦中分析得到了宝石的方位。";
		levelDataDic["L000010"].info = "突入迷宫之后，张大侠发现原来迷宫还有第二层，宝石就在眼前，就算前面是刀山火海，那也得踏平，说那时迟那时快，张有忌闯了进去。";
		levelDataDic["L000011"].info = "一般习武之人都喜欢早睡早起，但是张有忌这个人呢却偏偏喜欢早睡晚起。但今天，他跟周公的围棋对决收盘时却比平时早了3个时辰。";
		levelDataDic["L000012"].info = "今天师傅，领着张有忌来到河边准备教他祖传的踏梅花桩以及传说中的蜻蜓水上漂，张有忌一听：啊，美滋滋啊";
		levelDataDic["L000013"].info = "张有忌成功取回了自己家的祖传宝石时天色渐亮，肚子也咕咕的响了起来，他一摸口袋发现了一张破碎的银票，微微了叹了口气：“还是要去换一张好的银票啊，不然路边摊的大爷都不收我的钱。”于是张有忌朝着钱庄走去。";
		levelDataDic["L000014"].info = "张无忌吃完早饭时，发现自己师门的飞鸽传书，师傅命他带一份葱油大饼回去。于是张有忌就带着葱油大饼回到了师门，刚一进门，只见一个飞镖从自己耳边擦过。眼前，一位老人站在了有忌面前说道：“辛苦了，有忌。望你帮为师带早饭的份上，为师今天教你暗器绝学。”";
		levelDataDic["L000015"].info = "掌握了暗器功法后，师傅望着有忌，仿佛看到了18年前的自己，一样的义气风发，一想到自己已经年数已高，一身绝学一定要有人能传承下去，于是老者又决心教张有忌一些不传的武功秘籍";
		levelDataDic["L000016"].info = "张有忌果然根骨了得，学会了老者的秘籍，但是毕竟还是年轻容易冲动，所以老者想了一个法子去考验他的定力跟打磨他的心性，以便于张有忌能够称为侠之大者。";
		levelDataDic["L000017"].info = "夜，一位许久未见的朋友拉住了张有忌，神色慌张的说：大，大事不好了，金华古寺的经书被盗了，方丈怪罪下来，可都得去喝西北风了，有劳有忌哥了。”有忌伸出5个手指头晃了晃说：“好说好说，事成之后你懂得。”那和尚赶紧接上说：“一定会在您姑姑面前称赞您，这是银子，请笑纳。”有忌接过钱，朝着古寺走去。";
		levelDataDic["L000018"].info = "帮古寺解决了经书事件后，张有忌再次踏上了修行之途。午时，太阳毒辣辣的，就算是张大侠也禁不住这么长时间的被太阳炙烤，于是找了家客栈准备小歇一下，客栈里近乎客满，人们似乎在争论着什么。";
		levelDataDic["L000019"].info = "花费了自己所有的钱财解决了闹事，客栈中的围观者都散的差不多了，只留下了一个老者，一个美丽的姑娘以及一个看似非常英俊的少年。\n老者在跟姑娘说着话，而姑娘的注意力却在远处的少年身上，偶尔柳眉会撇过去偷偷瞧一眼。";
		levelDataDic["L000020"].info = "大魔头白飘飘再现江湖，势必又要引起武林中的一场腥风血雨，张大侠临危受命，必须要去阻止魔头，以免江湖百姓被涂炭，此去虽然凶多吉少，但是张有忌依然义无反顾的踏上了抵抗大魔头的道路。";
		levelDataDic["L000021"].info = "击败了白飘飘之后，张有忌回到了石室，对着女侠说，我终于给你报仇了，虽然你现在身体还没好，但是我会照顾你的。";
		levelDataDic["L000022"].info = "10年后，白飘飘再次出现江湖，挑战张有忌！张有忌跟白飘飘斗得难解难分，两人的体力都渐渐不支，看来是时候了解这场恩怨了。";
		levelDataDic["L000023"].info = "江湖都流传着张有忌的大名，因为他拯救了武林，而我们的张大侠习惯了低调，自此隐姓改名为张无迹，意为毫无痕迹……某一日，一群人围住了张大侠，有忌不能暴露自己的身份，于是被这群人逼向了悬崖，情况十分危急。";
		levelDataDic["L000024"].info = "不问世事的张有忌回到了师门，看见师傅跟许久不见的师叔在交谈着什么，两人神情严肃，似乎是《奇侠怪招2》的制作计划！\n张有忌心想：如果能听到点什么，或许下次玩的时候可以少花点过关费啊！";
	}

	/// <summary>
	/// Sets each level's background music path under "sfx/Music/". Several levels share one track,
	/// for example bgm1 for L000004 and L000005.
	/// </summary>
	void AddMusic() {
		levelDataDic["L000000"].music = "sfx/Music/bgm3";
		levelDataDic["L000001"].music = "sfx/Music/bgm2";
		levelDataDic["L000002"].music = "sfx/Music/bgm2";
		levelDataDic["L000003"].music = "sfx/Music/bgm4";
		levelDataDic["L000004"].music = "sfx/Music/bgm1";
		levelDataDic["L000005"].music = "sfx/Music/bgm1";
		levelDataDic["L000006"].music = "sfx/Music/bgm4";
		levelDataDic["L000007"].music = "sfx/Music/bgm4";
		levelDataDic["L000008"].music = "sfx/Music/bgm4";
		levelDataDic["L000009"].music = "sfx/Music/bgm3";
		levelDataDic["L000010"].music = "sfx/Music/bgm3";
		levelDataDic["L000011"].music = "sfx/Music/bgm2";
		levelDataDic["L000012"].music = "sfx/Music/bgm1";
		levelDataDic["L000013"].music = "sfx/Music/bgm3";
		levelDataDic["L000014"].music = "sfx/Music/bgm1";
		levelDataDic["L000015"].music = "sfx/Music/bgm1";
		levelDataDic["L000016"].music = "sfx/Music/bgm3";
		levelDataDic["L000017"].music = "sfx/Music/bgm4";
		// L000018 is the only level given string.Empty; every other level gets a path.
		levelDataDic["L000018"].music = string.Empty; //无
		levelDataDic["L000019"].music = "sfx/Music/bgm1";
		levelDataDic["L000020"].music = "sfx/Music/bgm1";
		levelDataDic["L000021"].music = "sfx/Music/bgm2";
		levelDataDic["L000022"].music = "sfx/Music/bgm1";
		levelDataDic["L000023"].music = "sfx/Music/bgm2";
		levelDataDic["L000024"].music = "sfx/Music/bgm2";
	}
}

/// <summary>
/// One level's settings. Only the constructor initialises fields; the rest are public and filled in
/// by LevelConfig.
/// </summary>
public class LevelData
{
	/// <summary>
	/// Same string as the level's key in LevelConfig.levelDataDic.
	/// </summary>
	public string id;
	/// <summary>
	/// Runs 0–24 in the same order as the ids, so L000007 has index 7.
	/// </summary>
	public int index;
	/// <summary>
	/// Keyed by ItemData.id. Created empty in the constructor, so a level with no items has an
	/// empty dictionary rather than null.
	/// </summary>
	public Dictionary<string, ItemData> allItemDic;
	/// <summary>
	/// Holds another level id or "-1"; nextLevelId below uses the same values.
	/// </summary>
	public string preLevelId;
	public string nextLevelId;
	/// <summary>
	/// Item id to integer. Its keys in the shown levels are also keys in allItemDic of the same
	/// level.
	/// </summary>
	public Dictionary<string, int> firstItemDic;
	/// <summary>
	/// Null until AddHintData runs; afterwards each level has three entries.
	/// </summary>
	public string[] hintTexts;
	public string info;
	/// <summary>
	/// A path under "sfx/Music/", or string.Empty for L000018.
	/// </summary>
	public string music;
	/// <summary>
	/// "guide" for L000000 and "normal" for all other levels.
	/// </summary>
	public string type;

	/// <summary>
	/// Sets only id, index and type and creates both dictionaries. preLevelId, nextLevelId,
	/// hintTexts, info and music stay null until assigned.
	/// </summary>
	public LevelData (string id, int index, string type = "normal")
	{
		this.id = id;
		this.index = index;
		this.type = type;
		allItemDic = new Dictionary<string, ItemData> ();
		firstItemDic = new Dictionary<string, int> ();
	}
}

/// <summary>
/// One collectable item; it stores the strings it was given and has no behaviour.
/// </summary>
public class ItemData
{
	public string id;
	/// <summary>
	/// Empty in every level except L000005, where it carries "Weapon1" through "Weapon31".
	/// </summary>
	public string refrenceId;
	/// <summary>
	/// A path without file extension, usually "Level/&lt;level id&gt;/Texture/&lt;name&gt;", though
	/// some levels point into another level's folder.
	/// </summary>
	public string imagePath;
	public string name;
	/// <summary>
	/// "" when the item has no pickup sound; otherwise a path under "sfx/Sound/".
	/// </summary>
	public string sound;

	/// <summary>
	/// Only id and refrenceId are required. imagePath, name and sound default to "" when left out,
	/// never null unless null is passed explicitly.
	/// </summary>
	public ItemData (string id, string refrenceId, string imagePath = "", string name = "", string sound = "")
	{
		this.id = id;
		this.refrenceId = refrenceId;
		this.imagePath = imagePath;
		this.name = name;
		this.sound = sound;
	}
}
