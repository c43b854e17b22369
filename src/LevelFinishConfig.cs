/*
 * Holds each level's end-of-level messages as string constants, one group per level, named by a
 * six-digit level number and a one-based ending index. Nothing here picks a message; the code that
 * reads a constant by name decides which ending it stands for. The number of endings differs per
 * level, from two up to ten. Several constants repeat a neighbour's text, so identical messages
 * are still separate values that must be edited one by one.
 */
using UnityEngine;

/// <summary>
/// Declared as an ordinary class but holds only constants, so it is read through the type name, as
/// in LevelFinishConfig.L000002_Finish4, and never needs an instance.
/// </summary>
public class LevelFinishConfig
{
    /// <summary>
    /// Level zero has two endings: the first describes being hit, the second describes blocking the
    /// hit in time.
    /// </summary>
    public const string L000000_Finish1 = "张有忌被鸡蛋糊了一脸。";
    public const string L000000_Finish2 = "及时拾取窨井盖，挡住了鸡蛋！。";

    /// <summary>
    /// Level one has five endings; the third restates the first as a short death message, so both
    /// describe the same failure in different wording.
    /// </summary>
    public const string L000001_Finish1 = "张有忌被这突然奇来的声音吓了一大跳，心智混乱导致功法出错，走火入魔……";
    public const string L000001_Finish2 = "唉，姑姑特意帮我做的草堆都被烧了个窟窿，这次要被姑姑训了。";
    public const string L000001_Finish3 = "被吓到了，心智混乱，走火入魔而死！";
    public const string L000001_Finish4 = "张有忌还是没能依靠功法压制住内热，走火入魔了，年轻人果然是阳火旺盛啊。";
    public const string L000001_Finish5 = "张有忌利用意念推开了石门，一阵凉风袭来，带走了他身上的热气，顿时感觉胯下一阵凉爽。";

    public const string L000002_Finish1 = "当张有忌看到身怀绝技的高人前辈都困于死地，心里一阵哀鸣，吐血而亡。";
    public const string L000002_Finish2 = "张有忌找到了出口，居然在他拉屎的地方，这20年下面会不会……";
    public const string L000002_Finish3 = "虽然蜘蛛也是鸡肉味，嘎嘣脆，但是有毒啊，张有忌付出了他年轻的生命。";
    public const string L000002_Finish4 = "该人设只要看到板凳，就会触发上吊而死！";
    public const string L000002_Finish5 = "张有忌用尽了身上最后一滴的内力也无法打开石门，体力不支，重重地摔倒在了地上。";

    /// <summary>
    /// Finish1 and Finish2 hold the same text, so two different endings of level three show one
    /// message; editing one leaves the other unchanged.
    /// </summary>
    public const string L000003_Finish1 = "这才第3关，我还没学习轻功呢，你这个玩家能不能要求不要这么高啊！";
    public const string L000003_Finish2 = "这才第3关，我还没学习轻功呢，你这个玩家能不能要求不要这么高啊！";
    public const string L000003_Finish3 = "三更半夜过来敲门，肯定不是什么好事，门卫来人，给我打！";
    public const string L000003_Finish4 = "来，来，来，来人啊，有小偷啊，有小偷来偷东西了啊！";
    public const string L000003_Finish5 = "其实爬楼梯的姿势也挺销魂的：）";

    public const string L000004_Finish1 = "我张有忌从裤裆中扔出来的血汗钱，是你敢随便拿的？谁给你的勇气？谁给你的自信？嗯？";
    public const string L000004_Finish2 = "贪心不足蛇吞象，你看这回人财两空了吧，辛辛苦苦存下来的结婚钱就这么被恶霸抢走了";
    public const string L000004_Finish3 = "什么？我的神兵都被他一拳头打飞？难道，难道？他就是传说中的北斗神拳？";
    public const string L000004_Finish4 = "在打架时，切记不得分心，更不得东张西望，你瞧，又东张西望，该打！";
    /// <summary>
    /// Matches Finish2 except for the full stop at the end, so comparing the two strings gives
    /// false even though they read alike.
    /// </summary>
    public const string L000004_Finish5 = "贪心不足蛇吞象，你看这回人财两空了吧，辛辛苦苦存下来的结婚钱就这么被恶霸抢走了。";
    public const string L000004_Finish6 = "败在秘籍：【宇宙超级无敌张三丰神功之黄浦江无极象拔蚌铁拳】之下是你的荣幸！";

    public const string L000005_Finish1 = "雷雨天还用铁棍？当你自己是避雷针那？哈哈哈哈哈哈……";
    public const string L000005_Finish2 = "记住你成功的惹怒了北斗神拳第18代单传弟子，败在【秘技-神之叹息】下是你的荣幸。";
    public const string L000005_Finish3 = "兄弟，你的头真的很铁，不是已经告诉过你不要东张西望了吗？ 阿哒！";
    public const string L000005_Finish4 = "过关重点不是我啊，亲！";

    /// <summary>
    /// Level six has ten endings, the most in this class; the last two, Finish9 and Finish10, carry
    /// the same text.
    /// </summary>
    public const string L000006_Finish1 = "哈哈，小爷我略施小计，就把这些人耍的团团转，连我都佩服我自己！";
    public const string L000006_Finish2 = "旺财，你别咬我啊，我不是骨头，不好吃啊，骨头在那，在那，哎哟，你怎么这么笨啊";
    public const string L000006_Finish3 = "哎哟 旺财，我不是骨头啊，不好吃啊，你别咬我啊！";
    public const string L000006_Finish4 = "智商堪忧 没看见守卫带着狗吗，还硬闯，没当过贼吧！";
    public const string L000006_Finish5 = "坦白从严，抗拒更严！恭喜你，自首成功！";
    public const string L000006_Finish6 = "哎哟，哎哟哟，你，你拿石头扔我什么地方？走，我们去找官老爷评评理。";
    public const string L000006_Finish7 = "大胆，这里是你这种布衣随便来的地方吗？还不速速离去！";
    public const string L000006_Finish8 = "你当我是阿炳吗？那么大个人这么直勾勾的盯着我看？二泉映月？";
    public const string L000006_Finish9 = "别以为我书读的少，就不知道你是贼。";
    public const string L000006_Finish10 = "别以为我书读的少，就不知道你是贼。";


    /// <summary>
    /// The first two endings of level seven are identical, and level eleven's first two endings
    /// below follow the same pattern.
    /// </summary>
    public const string L000007_Finish1 = "什么？我这等身手都会被发现，他到底是谁？难道是江湖中传闻的东淫西贱南骚北荡？";
    public const string L000007_Finish2 = "什么？我这等身手都会被发现，他到底是谁？难道是江湖中传闻的东淫西贱南骚北荡？";
    public const string L000007_Finish3 = "哇，好毒，你居然假寐，良心不会痛吗，看来你的良心是石头做的噜。";
    public const string L000007_Finish4 = "too young ,too simple ,some times navie,这些小伙子们还是太年轻了啊！";
    public const string L000007_Finish5 = "臭小子，敢打扰大爷我的好梦，你不知道我在梦里吃了多少个杜十娘做的美味红烧鸡腿啊，太可恶了！";

    public const string L000008_Finish1 = "谁这么缺德，这么阴损，居然在画后面还要放一个铃铛，到底是谁想出来的……";
    public const string L000008_Finish2 = "嗨呀，好气，居然把飞镖放在这里，真是贱呀（开发者语：小忌忌，来打我呀）";
    public const string L000008_Finish3 = "哈哈哈，小爷我身手矫健吧，这种雕虫小技，不足挂齿，不足挂齿，哈哈哈。";


    /// <summary>
    /// Level nine's first ending is word for word the same as level ten's first ending, so both
    /// levels show one message for being caught by the guards.
    /// </summary>
    public const string L000009_Finish1 = "这些门卫都是练过轻功的吧，完全躲不开啊，跑得好快，我看他们都可以参加马拉松了。";
    public const string L000009_Finish2 = "哈哈，小爷我的轻功果然了得，瞧瞧这些傻大个 都没发现我！";



    public const string L000010_Finish1 = "这些门卫都是练过轻功的吧，完全躲不开啊，跑得好快，我看他们都可以参加马拉松了。";
    public const string L000010_Finish2 = "列祖列宗们，不孝子孙有忌终于拿回了咱们老张家的祖传宝贝了，呜呜呜。";


    public const string L000011_Finish1 = "这孩子办个事情怎么可以这么墨迹，罢了罢了，我去敲敲其他门派的窗收徒弟吧。可惜了这么好的根骨。";
    public const string L000011_Finish2 = "这孩子办个事情怎么可以这么墨迹，罢了罢了，我去敲敲其他门派的窗收徒弟吧。可惜了这么好的根骨。";
    public const string L000011_Finish3 = "咚！咚！咚！解馋啊，虽然酒很馊……做为回报，就教你一套jian法吧。";
    public const string L000011_Finish4 = "这个不能吃…………";
    public const string L000011_Finish5 = "小样，你师哥我可是号称赌神在世，人称黄金手今夜打老虎，不服你再试试？";

    public const string L000012_Finish1 = "师傅也失败了，那我失败也正常，不用被责罚了，哈哈哈！";
    public const string L000012_Finish2 = "亲，这速度都跟不上…………";
    public const string L000012_Finish3 = "唉，师弟，虽然你非常喜欢青蛙，但是也要分分场合呀，难道师兄我还不如一只小蛤蛤吗？";
    public const string L000012_Finish4 = "小师弟再上，这青蛙 吃不得吃不得，如果小师弟在场，肯定会让师傅罚我的。";
    public const string L000012_Finish5 = "唉，运气真不好啊，脚滑了一下，结果衣服都湿透了，这次真是变成了落汤忌了。";

    public const string L000013_Finish1 = "赶插我队？不是找事吗？看老娘碰瓷给你看，我倒，喂110吗？我被人推倒了，要亲亲才能起来。";
    public const string L000013_Finish2 = "我们这边不收破旧的银票，赶紧走吧，你后面还有人排队呢，快走快走，不走我叫保安了。";
    public const string L000013_Finish3 = "有权有势的公子哥投诉你，你被守卫赶出了大厅。";
    public const string L000013_Finish4 = "希望公子不要罪怪，小的上有老，下有小，全家都指望着我吃饭呢，可千万别把我炒鱿鱼了。";

    /// <summary>
    /// Contains a composite-format placeholder, so it must go through string.Format with a count
    /// before display. For example, string.Format(L000014_Finish1, 3) yields text starting with
    /// "3次飞镖". Shown without formatting, the literal {0} appears.
    /// </summary>
    public const string L000014_Finish1 = "{0}次飞镖，你都没有打到老夫，再去练几年吧！";
    public const string L000014_Finish2 = "不愧是我的小师弟，帮了我大忙那，蛤蛤没白送你！";
    public const string L000014_Finish3 = "小师弟对青蛙的执着热爱，帮助张有忌赶走了老师傅。";

    public const string L000015_Finish1 = "一分靠努力，9分靠运气，你的运气不行！";
    public const string L000015_Finish2 = "孺子可教，想不到小小年纪居然有如此身手，师门后继有望，老夫倍感欣慰。";
    public const string L000015_Finish3 = "赤手空拳出去也是输，下回记得学好招式再出门。";

    /// <summary>
    /// The numbering continues from Finish3, giving level fifteen six endings; Finish4 to Finish6
    /// all hold the same text.
    /// </summary>
    public const string L000015_Finish4 = "你要对自己的选择负责，三心二意只能一事无成。";
    public const string L000015_Finish5 = "你要对自己的选择负责，三心二意只能一事无成。";
    public const string L000015_Finish6 = "你要对自己的选择负责，三心二意只能一事无成。";

    public const string L000016_Finish1 = "小伙子，能赶上我的养气速度了，也算不错！";
    public const string L000016_Finish2 = "还是太年轻，这么轻易就被外界给诱惑了！";
    public const string L000016_Finish3 = "有忌年纪轻轻，定力居然如此了得，真是后生可畏，能成大气呀！";


    /// <summary>
    /// Of level seventeen's three endings, the first and third describe failing and the second
    /// thanks the player for succeeding.
    /// </summary>
    public const string L000017_Finish1 = "出家人不打诳语，施主的眼力真不行啊，我是一个好人啊，我的脸上写满了正义与真诚！";
    public const string L000017_Finish2 = "真是万分感谢，老衲对少侠的敬仰之情犹如那黄河水，滔滔不绝，连绵不断，你真是我们寺的大恩人！";
    public const string L000017_Finish3 = "少侠，你还是太年轻了，这本经书是假的，真经还在小偷身上！";

    public const string L000018_Finish1 = "没有吃吃喝喝解决不了的事，如果有，就再来一顿。";
    public const string L000018_Finish2 = "在一旁围观的吃瓜群众：张有忌，莫名奇妙的陷入了这场乱斗之中，身中数拳，口吐鲜血。";
    public const string L000018_Finish3 = "瞅啥瞅，没钱你想咋滴？吃白饭呐？来人，把这位客观请出去！";

    public const string L000019_Finish1 = "青年与老人走了，从此和女孩过起了没羞没臊的生活！";
    public const string L000019_Finish2 = "女人如衣服，飞镖如兄弟，衣服和兄弟都没了，唉！";
    public const string L000019_Finish3 = "小女子我不胜酒力，并且心中已有心爱之人，这位大侠你还是找别人吧。";
    public const string L000019_Finish4 = "那么大岁数还要我喝酒，你这是要害死老汉啊……";

    public const string L000020_Finish1 = "你看我，让你看我，你再看我，我就拿更大的石头砸你，哼哼知道吃瓜群众的厉害了吧。";
    public const string L000020_Finish2 = "了不得，了不得，居然还有这种操作，吃瓜群众抢人头啊！";
    public const string L000020_Finish3 = "张有忌用尽了最后一点内力，仍旧不敌白飘飘。";

    /// <summary>
    /// Finish2 and Finish3 warn against putting things in the mortar and the pot, so they are the
    /// endings for misusing those two objects.
    /// </summary>
    public const string L000021_Finish1 = "乘人之危，并非侠士所为！";
    public const string L000021_Finish2 = "亲，石臼里不能乱放东西！";
    public const string L000021_Finish3 = "亲，锅是用来烧水喝的！";
    public const string L000021_Finish4 = "水国蒹葭夜有霜，月寒山色共苍苍，换我心，为你心，始知相忆深。";
    public const string L000021_Finish5 = "你救活了女侠，从此你们成了好朋友！";

    public const string L000022_Finish1 = "由于开发者是一个善良的人，直接击毙，过于心狠手辣！";
    public const string L000022_Finish2 = "白飘飘，你这几年在江湖算是白混了，受死吧！";
    public const string L000022_Finish3 = "张有忌还是太年轻，老谋深算的白飘飘暗器得手！";

    public const string L000023_Finish1 = "张无忌乱踩小动物，被鸟妈妈叼走了。";
    public const string L000023_Finish2 = "一代大侠张有忌，因故摔死，默哀3分钟。不过没事，愿你20年后又是一代大侠。";
    public const string L000023_Finish3 = "我张无忌就是跳崖，也死不了啊，哈哈哈哈哈哈。";
    public const string L000023_Finish4 = "张有忌学艺不精，未能掌握轻功的精髓，跳崖时双腿抽经，摔的面目全非。";
    public const string L000023_Finish5 = "看我的无敌推推手，知道你瞅啥的后果了吧，让你瞅我。哎哟力气用大了，官老爷不会抓我吧？";

    /// <summary>
    /// Level twenty-four, the highest level number here, has five endings; only Finish5 describes
    /// slipping past unharmed, and the other four describe being caught.
    /// </summary>
    public const string L000024_Finish1 = "师兄，你站在门外干什么呢？师傅跟师叔都在里面呢！哦，我懂了你在偷听？听啥呢？让我一起来听听看。";
    public const string L000024_Finish2 = "我的天哪，师傅居然如此的机警，果真是一代高人啊，对环境的感知能力远在我之上啊，佩服佩服！";
    public const string L000024_Finish3 = "哎哟，我的小师弟呀，这次你可把我害惨了，都怨你，我要被师傅关禁闭了。";
    public const string L000024_Finish4 = "唉，真倒霉，居然打喷嚏了，想不到我张有忌也会有身体不好的时候。人果然要服老呀！";
    public const string L000024_Finish5 = "哈哈，我张有忌果然是一表人才，人中之龙啊，能够这么顺利的躲开师傅的暗器，连我都佩服我自己，老铁门赶紧双击一波6666啊。";

}
