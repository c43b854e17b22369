/*
 * Lists the resource paths of the music and sound clips as compile-time string constants, so
 * callers name a clip through a field instead of a literal. Paths are grouped by folder:
 * background music and the win and lose tracks under the music prefix, one common sound, then one
 * block per level folder from L000000 to L000024, each block numbered from SOUND1. No path carries
 * a file extension. Because C# inlines const values into the code that reads them, changing a path
 * here means rebuilding every assembly that uses it.
 */
using UnityEngine;

public class SfxConfig {

    // 路径
    public const string MUSIC_PATH = "sfx/Music/";
    /// <summary>
    /// The clip constants below spell these prefixes out in full instead of concatenating them, so
    /// editing MUSIC_PATH or SOUND_PATH alone moves none of them.
    /// </summary>
    public const string SOUND_PATH = "sfx/Sound/";

    // 背景音乐
    public const string BGM1 = "sfx/Music/bgm1";
    public const string BGM2 = "sfx/Music/bgm2";
    public const string BGM3 = "sfx/Music/bgm3";
    public const string BGM4 = "sfx/Music/bgm4";
    /// <summary>
    /// Win and Lose sit in the music folder beside the background tracks rather than under
    /// SOUND_PATH, and they are not upper-case like the names around them.
    /// </summary>
    public const string Win = "sfx/Music/win";
    public const string Lose = "sfx/Music/lose";

    // 音效
    public const string COMMON_SOUND1 = "sfx/Sound/Common/物品进背包声效";
    /// <summary>
    /// Level L000000: firing, pulling the slingshot, picking up and using the large shield, and an
    /// egg hitting or missing. Numbering restarts at SOUND1 in each level block, so a number is
    /// only unique together with its level code.
    /// </summary>
    public const string L000000_SOUND1 = "sfx/Sound/L000000/发射音效";
    public const string L000000_SOUND2 = "sfx/Sound/L000000/拉弹弓音效";
    public const string L000000_SOUND3 = "sfx/Sound/L000000/捡起以及使用大的盾牌";
    public const string L000000_SOUND4 = "sfx/Sound/L000000/鸡蛋命中或不命中音效";
    /// <summary>
    /// Level L000001: a falling boulder, pushing a stone door, fire burning, undressing, getting
    /// paper, wind, a cultivation mishap, using a manual, and wood snapping.
    /// </summary>
    public const string L000001_SOUND1 = "sfx/Sound/L000001/巨石落下声";
    /// <summary>
    /// This has the same file name as L000002_SOUND3 but sits in another folder, so the two
    /// constants point at separate clips that can be replaced independently.
    /// </summary>
    public const string L000001_SOUND2 = "sfx/Sound/L000001/推石门";
    public const string L000001_SOUND3 = "sfx/Sound/L000001/烧火声";
    public const string L000001_SOUND4 = "sfx/Sound/L000001/脱衣服";
    public const string L000001_SOUND5 = "sfx/Sound/L000001/获得纸张";
    public const string L000001_SOUND6 = "sfx/Sound/L000001/风声";
    public const string L000001_SOUND7 = "sfx/Sound/L000001/走火入魔声效";
    public const string L000001_SOUND8 = "sfx/Sound/L000001/使用玉女心经音效";
    public const string L000001_SOUND9 = "sfx/Sound/L000001/木头折断音效";
    /// <summary>
    /// Level L000002, fourteen clips: eating, writing on the wall, a stone door, knocking on the
    /// wall, a straw mat, paper, jumping, standing on a stool, a skeleton, a rat, a skill book,
    /// clicking a haystack, stepping up on a stool, and crying.
    /// </summary>
    public const string L000002_SOUND1 = "sfx/Sound/L000002/吃";
    public const string L000002_SOUND2 = "sfx/Sound/L000002/指血书墙壁";
    public const string L000002_SOUND3 = "sfx/Sound/L000002/推石门";
    public const string L000002_SOUND4 = "sfx/Sound/L000002/敲击墙壁";
    public const string L000002_SOUND5 = "sfx/Sound/L000002/草席声";
    public const string L000002_SOUND6 = "sfx/Sound/L000002/获得纸张";
    public const string L000002_SOUND7 = "sfx/Sound/L000002/跳起来的声音";
    /// <summary>
    /// SOUND8 and SOUND13 are two different stool clips, one for standing on it and one for
    /// stepping onto it, so choose by file name, not by number.
    /// </summary>
    public const string L000002_SOUND8 = "sfx/Sound/L000002/踩在木凳子上";
    public const string L000002_SOUND9 = "sfx/Sound/L000002/骷髅";
    public const string L000002_SOUND10 = "sfx/Sound/L000002/老鼠叫";
    public const string L000002_SOUND11 = "sfx/Sound/L000002/使用技能书";
    public const string L000002_SOUND12 = "sfx/Sound/L000002/点击草堆的音效";
    public const string L000002_SOUND13 = "sfx/Sound/L000002/踏上木凳子";
    public const string L000002_SOUND14 = "sfx/Sound/L000002/哭";
    /// <summary>
    /// Level L000003: moving with lightness skill, a scream, throwing and picking up coins,
    /// climbing down a ladder, jumping straight down, landing, a painful landing, knocking on a
    /// door, and paying.
    /// </summary>
    public const string L000003_SOUND1 = "sfx/Sound/L000003/利用轻功";
    public const string L000003_SOUND2 = "sfx/Sound/L000003/惨叫音效";
    public const string L000003_SOUND3 = "sfx/Sound/L000003/扔钱";
    public const string L000003_SOUND4 = "sfx/Sound/L000003/捡钱";
    public const string L000003_SOUND5 = "sfx/Sound/L000003/爬木梯下来";
    public const string L000003_SOUND6 = "sfx/Sound/L000003/直接跳下来";
    public const string L000003_SOUND7 = "sfx/Sound/L000003/落地声";
    public const string L000003_SOUND8 = "sfx/Sound/L000003/跳下来磕到蛋了";
    public const string L000003_SOUND9 = "sfx/Sound/L000003/敲门";
    public const string L000003_SOUND10 = "sfx/Sound/L000003/付钱音效";
    /// <summary>
    /// Level L000004: fast movement, throwing coins, drawing a sword, picking up coins, getting a
    /// weapon, market crowd noise, and a knock-back.
    /// </summary>
    public const string L000004_SOUND1 = "sfx/Sound/L000004/快速移动的声音";
    public const string L000004_SOUND2 = "sfx/Sound/L000004/扔钱";
    public const string L000004_SOUND3 = "sfx/Sound/L000004/拔剑";
    public const string L000004_SOUND4 = "sfx/Sound/L000004/拾钱";
    public const string L000004_SOUND5 = "sfx/Sound/L000004/获得武器";
    public const string L000004_SOUND6 = "sfx/Sound/L000004/街市上嘈杂的人群声";
    public const string L000004_SOUND7 = "sfx/Sound/L000004/击飞音效";
    /// <summary>
    /// Level L000005: rain, running footsteps, drawing blades, weapons clashing, getting a weapon,
    /// market crowd, being struck by lightning, and a knock-back. Several file names repeat those
    /// of L000004, yet each constant reads from its own level folder.
    /// </summary>
    public const string L000005_SOUND1 = "sfx/Sound/L000005/下雨声";
    public const string L000005_SOUND2 = "sfx/Sound/L000005/人物移动的跑步声";
    public const string L000005_SOUND3 = "sfx/Sound/L000005/拔出刀剑的声音";
    public const string L000005_SOUND4 = "sfx/Sound/L000005/武器碰撞声";
    public const string L000005_SOUND5 = "sfx/Sound/L000005/获得武器";
    public const string L000005_SOUND6 = "sfx/Sound/L000005/街市上嘈杂的人群声";
    public const string L000005_SOUND7 = "sfx/Sound/L000005/被雷劈了";
    public const string L000005_SOUND8 = "sfx/Sound/L000005/击飞音效";
    /// <summary>
    /// Level L000006, fifteen clips: a crow, cutting a rope, wings flapping, fighting, throwing a
    /// coin, throwing a stone, picking up a bone, a dog barking, a coin clink, getting a knife,
    /// getting a rock, insects, the guard noticing gold, getting a stone, and rustling grass.
    /// </summary>
    public const string L000006_SOUND1 = "sfx/Sound/L000006/乌鸦";
    public const string L000006_SOUND2 = "sfx/Sound/L000006/刀隔绳子";
    public const string L000006_SOUND3 = "sfx/Sound/L000006/扑闪翅膀的声音";
    public const string L000006_SOUND4 = "sfx/Sound/L000006/打架声";
    public const string L000006_SOUND5 = "sfx/Sound/L000006/扔硬币";
    public const string L000006_SOUND6 = "sfx/Sound/L000006/投掷石头的声音";
    public const string L000006_SOUND7 = "sfx/Sound/L000006/拾取骨头";
    public const string L000006_SOUND8 = "sfx/Sound/L000006/狗叫";
    public const string L000006_SOUND9 = "sfx/Sound/L000006/硬币声";
    public const string L000006_SOUND10 = "sfx/Sound/L000006/获取刀";
    public const string L000006_SOUND11 = "sfx/Sound/L000006/获取石块";
    public const string L000006_SOUND12 = "sfx/Sound/L000006/虫鸣";
    public const string L000006_SOUND13 = "sfx/Sound/L000006/门卫发现金币时的声音";
    public const string L000006_SOUND14 = "sfx/Sound/L000006/获取石头的声音";
    public const string L000006_SOUND15 = "sfx/Sound/L000006/草丛音效";
    /// <summary>
    /// Level L000007, twelve clips: a door opening, throwing a stone, a surprised reaction to a
    /// frog, getting a rock, insects, a toad, getting a key, hitting someone, running, grass,
    /// knocking, and viewing a painting. The trailing 1 in the insect file name is part of the
    /// name.
    /// </summary>
    public const string L000007_SOUND1 = "sfx/Sound/L000007/开门声";
    public const string L000007_SOUND2 = "sfx/Sound/L000007/扔石头";
    public const string L000007_SOUND3 = "sfx/Sound/L000007/瘦子看到青蛙惊讶的声音";
    public const string L000007_SOUND4 = "sfx/Sound/L000007/获取石块";
    public const string L000007_SOUND5 = "sfx/Sound/L000007/虫鸣1";
    public const string L000007_SOUND6 = "sfx/Sound/L000007/蛤蟆叫";
    public const string L000007_SOUND7 = "sfx/Sound/L000007/获得钥匙";
    public const string L000007_SOUND8 = "sfx/Sound/L000007/打人音效";
    public const string L000007_SOUND9 = "sfx/Sound/L000007/人物移动的跑步声";
    public const string L000007_SOUND10 = "sfx/Sound/L000007/草丛音效";
    public const string L000007_SOUND11 = "sfx/Sound/L000007/敲击声";
    public const string L000007_SOUND12 = "sfx/Sound/L000007/查看猛虎下山图音效";
    /// <summary>
    /// Level L000008: rolling up a painting, burning, getting a gem, picking up a fire starter,
    /// getting a book, being hit by an arrow, lighting the fire starter, and two separate bell
    /// files in SOUND7 and SOUND9.
    /// </summary>
    public const string L000008_SOUND1 = "sfx/Sound/L000008/收起画";
    public const string L000008_SOUND2 = "sfx/Sound/L000008/燃烧的声音";
    public const string L000008_SOUND3 = "sfx/Sound/L000008/获取宝石";
    public const string L000008_SOUND4 = "sfx/Sound/L000008/捡起火折子";
    public const string L000008_SOUND5 = "sfx/Sound/L000008/获得书本";
    public const string L000008_SOUND6 = "sfx/Sound/L000008/被箭击中";
    public const string L000008_SOUND7 = "sfx/Sound/L000008/铃铛音效";
    public const string L000008_SOUND8 = "sfx/Sound/L000008/火折子点火音效";
    public const string L000008_SOUND9 = "sfx/Sound/L000008/铃铛声";
    /// <summary>
    /// The level codes jump from L000008 to L000010. Level L000010: opening a mechanism door,
    /// picking up a gem, and being caught.
    /// </summary>
    public const string L000010_SOUND1 = "sfx/Sound/L000010/打开机关门";
    public const string L000010_SOUND2 = "sfx/Sound/L000010/捡起宝石";
    public const string L000010_SOUND3 = "sfx/Sound/L000010/被抓音效";
    /// <summary>
    /// Level L000011: picking up or trading coins, knocking on a window, getting dice, dice
    /// rolling, and handing wine to the master.
    /// </summary>
    public const string L000011_SOUND1 = "sfx/Sound/L000011/拾取或者交易硬币";
    public const string L000011_SOUND2 = "sfx/Sound/L000011/敲窗音效";
    public const string L000011_SOUND3 = "sfx/Sound/L000011/获得骰子";
    public const string L000011_SOUND4 = "sfx/Sound/L000011/骰子滚动音效";
    public const string L000011_SOUND5 = "sfx/Sound/L000011/给师傅女儿红";
    /// <summary>
    /// Level L000012: getting an item, falling into water, insects, a toad, jumping, and landing.
    /// </summary>
    public const string L000012_SOUND1 = "sfx/Sound/L000012/获得物品";
    public const string L000012_SOUND2 = "sfx/Sound/L000012/落水";
    public const string L000012_SOUND3 = "sfx/Sound/L000012/虫鸣1";
    public const string L000012_SOUND4 = "sfx/Sound/L000012/蛤蟆叫";
    public const string L000012_SOUND5 = "sfx/Sound/L000012/跳跃";
    public const string L000012_SOUND6 = "sfx/Sound/L000012/落地音效";
    /// <summary>
    /// Level L000013: talking to an NPC, handing over or receiving a banknote, cutting into a
    /// queue, clicking the young master at the right moment in SOUND4 or the wrong one in SOUND7,
    /// getting and then handing over a jade pendant, entering another room, and crying.
    /// </summary>
    public const string L000013_SOUND1 = "sfx/Sound/L000013/与Npc对话音效";
    public const string L000013_SOUND2 = "sfx/Sound/L000013/交出或者获得银票";
    public const string L000013_SOUND3 = "sfx/Sound/L000013/插入队列音效";
    public const string L000013_SOUND4 = "sfx/Sound/L000013/正确时机点击公子";
    public const string L000013_SOUND5 = "sfx/Sound/L000013/获得公子的玉佩";
    public const string L000013_SOUND6 = "sfx/Sound/L000013/进入另一个房间音效";
    public const string L000013_SOUND7 = "sfx/Sound/L000013/错误的时机点击公子的音效";
    public const string L000013_SOUND8 = "sfx/Sound/L000013/把玉佩给经理音效";
    public const string L000013_SOUND9 = "sfx/Sound/L000013/小师弟哭声";
    /// <summary>
    /// Level L000014, seventeen clips, mostly throwing: darts hitting each other, a rock or a frog,
    /// drawing darts, picking up rubble, getting a frog or an apple, crying, a window, a door, and
    /// the master getting hurt.
    /// </summary>
    public const string L000014_SOUND1 = "sfx/Sound/L000014/小师弟哭声";
    public const string L000014_SOUND2 = "sfx/Sound/L000014/小师弟打师傅";
    public const string L000014_SOUND3 = "sfx/Sound/L000014/开窗音效";
    public const string L000014_SOUND4 = "sfx/Sound/L000014/投掷声";
    public const string L000014_SOUND5 = "sfx/Sound/L000014/投掷音效";
    public const string L000014_SOUND6 = "sfx/Sound/L000014/获取青蛙的音效以及青蛙受击音效";
    public const string L000014_SOUND7 = "sfx/Sound/L000014/获得苹果";
    public const string L000014_SOUND8 = "sfx/Sound/L000014/蛤蟆叫";
    public const string L000014_SOUND9 = "sfx/Sound/L000014/飞镖互相撞击的音效";
    public const string L000014_SOUND10 = "sfx/Sound/L000014/飞镖命中石块的音效";
    public const string L000014_SOUND11 = "sfx/Sound/L000014/飞镖命中青蛙的声音";
    public const string L000014_SOUND12 = "sfx/Sound/L000014/开门声";
    public const string L000014_SOUND13 = "sfx/Sound/L000014/取出飞镖声";
    public const string L000014_SOUND14 = "sfx/Sound/L000014/捡瓦砾石子石头音效";
    public const string L000014_SOUND15 = "sfx/Sound/L000014/师傅受伤音效";
    /// <summary>
    /// This reuses the common item-into-bag file name but reads it from this level's folder, so it
    /// is a different clip from COMMON_SOUND1.
    /// </summary>
    public const string L000014_SOUND16 = "sfx/Sound/L000014/物品进背包声效";
    public const string L000014_SOUND17 = "sfx/Sound/L000014/命中音效";
    /// <summary>
    /// Level L000015: using a skill, knocking the master flying, a door, movement, gaining a skill,
    /// a scream after being knocked flying, a knock-back, knocking, and a skeleton.
    /// </summary>
    public const string L000015_SOUND1 = "sfx/Sound/L000015/使用技能时的声音";
    public const string L000015_SOUND2 = "sfx/Sound/L000015/击飞师傅音效";
    public const string L000015_SOUND3 = "sfx/Sound/L000015/开门声";
    public const string L000015_SOUND4 = "sfx/Sound/L000015/移动音效";
    public const string L000015_SOUND5 = "sfx/Sound/L000015/获得技能";
    public const string L000015_SOUND6 = "sfx/Sound/L000015/被击飞后张有忌的惨叫";
    public const string L000015_SOUND7 = "sfx/Sound/L000015/被击飞音效";
    public const string L000015_SOUND8 = "sfx/Sound/L000015/敲门声";
    public const string L000015_SOUND9 = "sfx/Sound/L000015/骷髅";
    /// <summary>
    /// Level L000016: using an item, swatting and buzzing flies, getting an item, a toad, and
    /// placing a spider web.
    /// </summary>
    public const string L000016_SOUND1 = "sfx/Sound/L000016/使用物品";
    public const string L000016_SOUND2 = "sfx/Sound/L000016/拍苍蝇";
    public const string L000016_SOUND3 = "sfx/Sound/L000016/苍蝇叫";
    public const string L000016_SOUND4 = "sfx/Sound/L000016/获得物品";
    public const string L000016_SOUND5 = "sfx/Sound/L000016/蛤蟆叫";
    public const string L000016_SOUND6 = "sfx/Sound/L000016/放置蜘蛛网";
    /// <summary>
    /// Level L000017, fourteen clips: using glass, getting cloth and a black shirt, a lens, a
    /// necklace, a toad, clicking a vase, triggering a scroll lantern, a sigh, a questioning sound,
    /// laughter, handing over a scripture, victory, street ambience, and a sound after viewing a
    /// picture. Its victory clip is a level sound, separate from the Win music track.
    /// </summary>
    public const string L000017_SOUND1 = "sfx/Sound/L000017/使用玻璃";
    public const string L000017_SOUND2 = "sfx/Sound/L000017/获得碎布与黑衬衫音效";
    public const string L000017_SOUND3 = "sfx/Sound/L000017/获得透镜";
    public const string L000017_SOUND4 = "sfx/Sound/L000017/项链获得声效";
    public const string L000017_SOUND5 = "sfx/Sound/L000017/蛤蟆叫";
    public const string L000017_SOUND6 = "sfx/Sound/L000017/点击花瓶的音效";
    public const string L000017_SOUND7 = "sfx/Sound/L000017/触发画卷灯笼的音效";
    public const string L000017_SOUND8 = "sfx/Sound/L000017/叹气声";
    public const string L000017_SOUND9 = "sfx/Sound/L000017/疑问音效";
    public const string L000017_SOUND10 = "sfx/Sound/L000017/小师弟的笑声";
    public const string L000017_SOUND11 = "sfx/Sound/L000017/获得与交出经书音效";
    public const string L000017_SOUND12 = "sfx/Sound/L000017/胜利音效";
    public const string L000017_SOUND13 = "sfx/Sound/L000017/街头";
    public const string L000017_SOUND14 = "sfx/Sound/L000017/查看春宫图后的音效";
    /// <summary>
    /// Level L000018: fighting, throwing a large bag of money, restaurant noise, getting a purse,
    /// anger, and panting.
    /// </summary>
    public const string L000018_SOUND1 = "sfx/Sound/L000018/打架声";
    public const string L000018_SOUND2 = "sfx/Sound/L000018/扔了一大袋子钱";
    public const string L000018_SOUND3 = "sfx/Sound/L000018/饭馆内的嘈杂声";
    public const string L000018_SOUND4 = "sfx/Sound/L000018/获得钱袋音效";
    public const string L000018_SOUND5 = "sfx/Sound/L000018/愤怒音效";
    public const string L000018_SOUND6 = "sfx/Sound/L000018/喘气声";
    /// <summary>
    /// Level L000019, the largest block with eighteen clips: footsteps on stairs, pouring and
    /// drinking wine, slapping a table, kneeling, serving food, a dart, restaurant noise, a waiter,
    /// an old man coughing, a woman crying, a sigh, a confirm sound, quest items, paying,
    /// exchanging liquor, running, and exchanging darts.
    /// </summary>
    public const string L000019_SOUND1 = "sfx/Sound/L000019/上下楼梯快速经过脚步的声音";
    public const string L000019_SOUND2 = "sfx/Sound/L000019/倒酒";
    public const string L000019_SOUND3 = "sfx/Sound/L000019/古代拍桌子";
    public const string L000019_SOUND4 = "sfx/Sound/L000019/喝酒";
    public const string L000019_SOUND5 = "sfx/Sound/L000019/跪地";
    public const string L000019_SOUND6 = "sfx/Sound/L000019/递交食物";
    public const string L000019_SOUND7 = "sfx/Sound/L000019/飞镖";
    public const string L000019_SOUND8 = "sfx/Sound/L000019/饭馆内的嘈杂声";
    public const string L000019_SOUND9 = "sfx/Sound/L000019/店小二";
    public const string L000019_SOUND10 = "sfx/Sound/L000019/老人咳嗽声";
    public const string L000019_SOUND11 = "sfx/Sound/L000019/女人哭";
    public const string L000019_SOUND12 = "sfx/Sound/L000019/叹气声";
    public const string L000019_SOUND13 = "sfx/Sound/L000019/确定音效";
    public const string L000019_SOUND14 = "sfx/Sound/L000019/获得与交出任务道具";
    public const string L000019_SOUND15 = "sfx/Sound/L000019/付钱与收钱音效";
    public const string L000019_SOUND16 = "sfx/Sound/L000019/获得与付出竹叶青音效";
    public const string L000019_SOUND17 = "sfx/Sound/L000019/人物移动的跑步声";
    public const string L000019_SOUND18 = "sfx/Sound/L000019/获得与交出飞镖声效";
    /// <summary>
    /// Level L000020: stabbing an enemy, a child hitting the boss, weapons clashing, running, sword
    /// swings, two characters being hit, a finishing move, a hit, and throwing.
    /// </summary>
    public const string L000020_SOUND1 = "sfx/Sound/L000020/刺中敌人";
    public const string L000020_SOUND2 = "sfx/Sound/L000020/小孩子打boss";
    public const string L000020_SOUND3 = "sfx/Sound/L000020/武器碰撞声";
    public const string L000020_SOUND4 = "sfx/Sound/L000020/人物移动的跑步声";
    public const string L000020_SOUND5 = "sfx/Sound/L000020/刀剑挥舞声";
    public const string L000020_SOUND6 = "sfx/Sound/L000020/白飘飘被打音效";
    public const string L000020_SOUND7 = "sfx/Sound/L000020/张无忌被命中";
    public const string L000020_SOUND8 = "sfx/Sound/L000020/必杀声效";
    public const string L000020_SOUND9 = "sfx/Sound/L000020/命中音效";
    public const string L000020_SOUND10 = "sfx/Sound/L000020/投掷声";
    /// <summary>
    /// Level L000021: handing over and drinking water, cooking, grinding, a potion finishing,
    /// getting an item, a potion, wine and a purse, a slap, and a death.
    /// </summary>
    public const string L000021_SOUND1 = "sfx/Sound/L000021/获得与付出水";
    public const string L000021_SOUND2 = "sfx/Sound/L000021/喝水";
    public const string L000021_SOUND3 = "sfx/Sound/L000021/烹饪的声音";
    public const string L000021_SOUND4 = "sfx/Sound/L000021/研磨的声音";
    public const string L000021_SOUND5 = "sfx/Sound/L000021/药水煮好的声音";
    public const string L000021_SOUND6 = "sfx/Sound/L000021/获得物品";
    public const string L000021_SOUND7 = "sfx/Sound/L000021/获得药水";
    public const string L000021_SOUND8 = "sfx/Sound/L000021/获得酒";
    public const string L000021_SOUND9 = "sfx/Sound/L000021/获得钱袋";
    public const string L000021_SOUND10 = "sfx/Sound/L000021/耳光";
    public const string L000021_SOUND11 = "sfx/Sound/L000021/女侠死亡";
    /// <summary>
    /// Level L000022: stabbing, weapons clashing, getting an item, a dart, a dart quivering in a
    /// solid surface, sword swings, a hit, throwing, and putting on a chest guard.
    /// </summary>
    public const string L000022_SOUND1 = "sfx/Sound/L000022/刺中敌人";
    public const string L000022_SOUND2 = "sfx/Sound/L000022/武器碰撞声";
    public const string L000022_SOUND3 = "sfx/Sound/L000022/获得物品";
    public const string L000022_SOUND4 = "sfx/Sound/L000022/飞镖";
    public const string L000022_SOUND5 = "sfx/Sound/L000022/飞镖射入固体的颤声";
    public const string L000022_SOUND6 = "sfx/Sound/L000022/刀剑挥舞声";
    public const string L000022_SOUND7 = "sfx/Sound/L000022/命中音效";
    public const string L000022_SOUND8 = "sfx/Sound/L000022/投掷声";
    public const string L000022_SOUND9 = "sfx/Sound/L000022/穿上护心镜";
    /// <summary>
    /// Level L000023: a body falling, branches snapping in two distinct files, SOUND2 and SOUND9,
    /// jumping down, getting a bird's nest, wind, running, a tree breaking, and shouting.
    /// </summary>
    public const string L000023_SOUND1 = "sfx/Sound/L000023/人体倒地";
    public const string L000023_SOUND2 = "sfx/Sound/L000023/树枝折断";
    public const string L000023_SOUND3 = "sfx/Sound/L000023/直接跳下来";
    public const string L000023_SOUND4 = "sfx/Sound/L000023/获取鸟巢";
    public const string L000023_SOUND5 = "sfx/Sound/L000023/风声";
    public const string L000023_SOUND6 = "sfx/Sound/L000023/人物移动的跑步声";
    public const string L000023_SOUND7 = "sfx/Sound/L000023/获得与付出树木折断";
    public const string L000023_SOUND8 = "sfx/Sound/L000023/啊啊啊啊的声音";
    public const string L000023_SOUND9 = "sfx/Sound/L000023/树枝折断2";
    /// <summary>
    /// Level L000024, fourteen clips: a body falling, drinking, a door, a sneeze, paper, wine, a
    /// toad, a dart, throwing, picking up a cup, sitting down, using a charm, an injury, and a hit.
    /// </summary>
    public const string L000024_SOUND1 = "sfx/Sound/L000024/人体倒地";
    public const string L000024_SOUND2 = "sfx/Sound/L000024/喝水";
    public const string L000024_SOUND3 = "sfx/Sound/L000024/开门";
    public const string L000024_SOUND4 = "sfx/Sound/L000024/打喷嚏";
    public const string L000024_SOUND5 = "sfx/Sound/L000024/获得纸张";
    public const string L000024_SOUND6 = "sfx/Sound/L000024/获得酒";
    public const string L000024_SOUND7 = "sfx/Sound/L000024/蛤蟆叫";
    public const string L000024_SOUND8 = "sfx/Sound/L000024/飞镖";
    public const string L000024_SOUND9 = "sfx/Sound/L000024/投掷声";
    public const string L000024_SOUND10 = "sfx/Sound/L000024/拿起酒杯";
    public const string L000024_SOUND11 = "sfx/Sound/L000024/坐下音效";
    public const string L000024_SOUND12 = "sfx/Sound/L000024/使用静字符";
    public const string L000024_SOUND13 = "sfx/Sound/L000024/受伤";
    public const string L000024_SOUND14 = "sfx/Sound/L000024/命中音效";
}
