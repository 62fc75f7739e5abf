/*
 * Builds the item description table as a JSON file from data written directly in code. setItemDes
 * fills a local string-keyed dictionary with one ldbDefine.ITEM_DES per item, serialises it with
 * LitJson, parses that text back into a JsonData tree and passes the tree to
 * resLoad.Instance.SaveJsonFile under "_LDB/itemDes.json". buildTables calls this builder first
 * and then three others in a fixed sequence, so an exception thrown in setItemDes stops the later
 * ones from running. The colour helpers wrap text in NGUI colour tags while the entries are being
 * built, so the markup is stored inside the JSON strings rather than added when the text is shown.
 * No state persists between runs, because the dictionary is a local that is rebuilt on every call.
 */
using System.Collections.Generic;
using LitJson;

public partial class config : Common.Singleton<config>
{
	/// <summary>
	/// NGUI colour markup around a text; red/blue/yellow/green are the pet-character colours of
	/// UI_PetAnalyse_Panel (the tips colour 凶猛/智慧/稳重/所有性格 so), purple the task-tag purple.
	/// </summary>
	public string red(string s) { return "[ff9494]" + s + "[-]"; }
	/// <summary>
	/// Puts the text between an opening colour tag and the "[-]" closing tag; in NGUI, "[-]"
	/// restores whatever colour was active before the tag. For example, green("边春滩") returns
	/// "[60ff00]边春滩[-]". Below, this helper colours the region names in treasure-map tips, the
	/// skill-name lists in weapon scrolls, one formation name and the 所有性格 wording in the general
	/// pet books. A null s concatenates as an empty string, so the result is just the two tags.
	/// </summary>
	public string green(string s) { return "[60ff00]" + s + "[-]"; }
	/// <summary>
	/// Works the same way as green but uses 77ccf8. Below, it marks 被动 in every passive pet book,
	/// the 智慧 personality, and the 云下阵 formation book. The colour is written into the stored string
	/// when the table is built, so a change to this hex value only reaches the game after
	/// buildTables runs again and the JSON is rewritten.
	/// </summary>
	public string blue(string s) { return "[77ccf8]" + s + "[-]"; }
	/// <summary>
	/// Wraps the text in f8f377. The pet books use it for the 稳重 personality, and one formation
	/// book uses it for 地载阵. Each "[-]" closes only the innermost colour, so a helper's result can
	/// sit inside text that already has a colour, and the outer colour comes back after it.
	/// </summary>
	public string yellow(string s) { return "[f8f377]" + s + "[-]"; }
	/// <summary>
	/// Wraps the text in e28be5. In this table, only the 曜震阵 formation book tip calls it. Each
	/// helper adds eight characters before the text ("[" plus six hex digits plus "]") and three
	/// after it ("[-]"). Those characters are stored in the JSON string and count toward its
	/// length, even though NGUI hides them on screen.
	/// </summary>
	public string purple(string s) { return "[e28be5]" + s + "[-]"; }

	/// <summary>
	/// The developer's table tool (an editor menu item in Unity): runs the four builders, each
	/// writing its "_LDB/&lt;name&gt;.json".
	/// </summary>
	public void buildTables() { setItemDes(); setTaskNpcSay(); setChapterConfigInfo(); setQuestion(); }

	/// <summary>
	/// Builds every item record into one dictionary and saves it only at the very end. If any step
	/// before the save throws, such as a repeated key, SaveJsonFile is never reached and whatever
	/// itemDes.json already existed is left as it was. Entries are grouped by kind of item, and ids
	/// usually rise within each group. Apart from how the dictionary enumerates when it is
	/// serialised, the order of the Add calls does not matter.
	/// </summary>
	void setItemDes()
	{
		// Keys are item ids written as decimal text, which LitJson writes out as the property
		// names of a JSON object. Dictionary.Add throws ArgumentException if the key is already
		// present. Any new item must therefore use a key that no other Add in this method uses.
		// The indexer, data[key] = value, would instead replace an existing entry without any
		// error.
		Dictionary<string, ldbDefine.ITEM_DES> data = new Dictionary<string, ldbDefine.ITEM_DES> ();


		// This is the first of the 9000-range entries. These carry generic unknown or random texts
		// and "来源: 随机奖励" instead of describing a specific item. The key "9001" and the id 9001 are
		// typed separately, so nothing forces them to match; a mismatch would not fail here and
		// would only show up where the table is read. This entry passes JOB.Common and level 0,
		// whereas the real weapons below name a job and require level 1 or higher.
		data.Add ("9001",
		          new ldbDefine.ITEM_DES (9001, //id
		                        1,
		                        "武器",
		                        "未知的武器",
		                        "未知的武器", //装备提示
		                        "来源: 随机奖励",
		                        "功能: 未知",
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );

		// Starts the Warrior weapon run, ids 10001 to 10007. The arguments are positional: id, an
		// int that is 1 in every entry whose category text is 武器, the category text, name,
		// tooltip, source, function, another int, the job, and the required level. This entry
		// needs level 1, and the following six entries climb in steps of 10 to level 60.
		data.Add ("10001",
		          new ldbDefine.ITEM_DES (10001, //id
		                        1,
		                        "武器",
		                        "铁剑",
		                        "适合新手使用的铁剑,虽然做工有些粗糙,杀伤力没问题。", //装备提示
		                        "来源: 关卡掉落",
		                        "功能: 未知",
		                        0,
		                        dataDefine.JOB.Warrior,
		                        1 //需求等级
		          )
		          );


		// 受绳 requires level 10. Its forging scroll further down, 11101, has the same name, and its
		// function text says "打造10级绝剑武器". No code connects the two records, so if the name or
		// level of one changes, the other has to be edited by hand to stay consistent.
		data.Add ("10002",
		          new ldbDefine.ITEM_DES (10002, //id
		                        1,
		                        "武器",
		                        "受绳",
		                        "忠烈门重视弟子的规矩教训,以此剑时时惊醒弟子。", //装备提示
		                        "来源: 关卡掉落",
		                        "功能: 未知",
		                        0,
		                        dataDefine.JOB.Warrior,
		                        10 //需求等级
		          )
		          );
		// 获稻 is the level-20 step in the Warrior run. Its forging scroll is 11102, whose tooltip
		// continues the 神剑棠溪 story told here. The id is one more than the previous weapon's, and
		// the required level is 10 higher, the same step used across the whole run.
		data.Add ("10003",
		          new ldbDefine.ITEM_DES (10003, //id
		                        1,
		                        "武器",
		                        "获稻",
		                        "神剑棠溪因自傲险些酿成大祸,幡然醒悟,返璞归真,将自己当做割麦的镰刀。", //装备提示
		                        "来源: 关卡掉落",
		                        "功能: 未知",
		                        0,
		                        dataDefine.JOB.Warrior,
		                        20 //需求等级
		          )
		          );
		// 工布, at level 30, is paired with scroll 11103. The tooltip uses the full-width comma 、
		// and the full stop 。 inside a normal C# string literal. Non-ASCII characters like these
		// need no escaping; the literal would only end early at an ASCII double quote.
		data.Add ("10004",
		          new ldbDefine.ITEM_DES (10004, //id
		                        1,
		                        "武器",
		                        "工布",
		                        "欧冶子为楚王制造的第三把剑,与龙渊、泰阿同出一脉。却少有人知其力量。", //装备提示
		                        "来源: 关卡掉落",
		                        "功能: 未知",
		                        0,
		                        dataDefine.JOB.Warrior,
		                        30 //需求等级
		          )
		          );
		// The tooltip contains the full-width quotation marks “ and ”. They are ordinary Unicode
		// characters to the compiler and to LitJson, so the literal stays intact. An ASCII quote
		// in the same place would need to be written as \" to avoid ending the string. The
		// required level is 40, and the matching scroll is 11104.
		data.Add ("10005",
		          new ldbDefine.ITEM_DES (10005, //id
		                        1,
		                        "武器",
		                        "霜切玉",
		                        "司秋之神蓐收的随身佩剑,后感于人间诗仙一句“秋霜切玉剑”,将此佩剑赠与诗仙。", //装备提示
		                        "来源: 关卡掉落",
		                        "功能: 未知",
		                        0,
		                        dataDefine.JOB.Warrior,
		                        40 //需求等级
		          )
		          );
		// 鬼母泣 requires level 50 and is paired with scroll 11105, whose tooltip continues this
		// entry's story about 鬼母. Like the rest of the run, it passes JOB.Warrior. That field is
		// the only one that separates these records from the same-level weapons of the other jobs
		// further down.
		data.Add ("10006",
		          new ldbDefine.ITEM_DES (10006, //id
		                        1,
		                        "武器",
		                        "鬼母泣",
		                        "刘邦斩蛇子,鬼母誓必报仇,为了对抗刘邦的赤霄剑而铸造此剑。", //装备提示
		                        "来源: 关卡掉落",
		                        "功能: 未知",
		                        0,
		                        dataDefine.JOB.Warrior,
		                        50 //需求等级
		          )
		          );
		// 杀青 ends the Warrior run at level 60, and its scroll is 11106. The next run starts at
		// 10021, leaving ids 10008 to 10020 unused in this table. Each job's run begins 20 ids
		// after the previous one, so the position within a run lines up across jobs: the fourth
		// weapon is always the level-30 one.
		data.Add ("10007",
		          new ldbDefine.ITEM_DES (10007, //id
		                        1,
		                        "武器",
		                        "杀青",
		                        "莫名出现于三十三重天的剑,心有杂念之人拔剑即死。", //装备提示
		                        "来源: 关卡掉落",
		                        "功能: 未知",
		                        0,
		                        dataDefine.JOB.Warrior,
		                        60 //需求等级
		          )
		          );

		// Starts the Hunter run, 10021 to 10027, using the same 1, 10, 20 … 60 level ladder as the
		// Warrior run. The level-1 starter weapon in each run (10001, 10021, 10041, 10061) has no
		// forging scroll further down; the scroll runs begin at each job's level-10 weapon.
		data.Add ("10021",
		          new ldbDefine.ITEM_DES (10021, //id
		                        1,
		                        "武器",
		                        "铁枪",
		                        "新手必备武器,易上手。", //装备提示
		                        "来源: 关卡掉落",
		                        "功能: 未知",
		                        0,
		                        dataDefine.JOB.Hunter,
		                        1 //需求等级
		          )
		          );

		// 分水犀 is the Hunter weapon at level 10, paired with scroll 11121, whose function text says
		// "打造10级翻云武器". The Warrior scrolls say 绝剑 in the same position. The job-specific word
		// appears only in the scroll texts, and the weapon entry itself only passes JOB.Hunter.
		data.Add ("10022",
		          new ldbDefine.ITEM_DES (10022, //id
		                        1,
		                        "武器",
		                        "分水犀",
		                        "以龙宫珍宝分水犀制造而成的枪,入水后隔水三尺。", //装备提示
		                        "来源: 关卡掉落",
		                        "功能: 未知",
		                        0,
		                        dataDefine.JOB.Hunter,
		                        10 //需求等级
		          )
		          );
		// 三刃枝 requires level 20. Counting from 10021, it is the third Hunter weapon, just as 获稻 is
		// the third Warrior weapon. Its scroll is 11122.
		data.Add ("10023",
		          new ldbDefine.ITEM_DES (10023, //id
		                        1,
		                        "武器",
		                        "三刃枝",
		                        "阪泉之战时遗落在古战场的神秘大戟,如萧瑟秋风过后肃杀的寒枝。", //装备提示
		                        "来源: 关卡掉落",
		                        "功能: 未知",
		                        0,
		                        dataDefine.JOB.Hunter,
		                        20 //需求等级
		          )
		          );
		// 执徐 is at level 30 and paired with scroll 11123. Its tooltip, like the scroll's, refers
		// to 龙王. The two texts are separate literals, so the story is kept consistent only by
		// hand.
		data.Add ("10024",
		          new ldbDefine.ITEM_DES (10024, //id
		                        1,
		                        "武器",
		                        "执徐",
		                        "龙王集龙宫各匠仙之力打造而成,彼时太岁在辰,又合青龙宿,龙旺之气霸增。", //装备提示
		                        "来源: 关卡掉落",
		                        "功能: 未知",
		                        0,
		                        dataDefine.JOB.Hunter,
		                        30 //需求等级
		          )
		          );
		// 障景 requires level 40, and its scroll is 11124. Its tooltip, "分寸景,一刃血。", is one of the
		// shortest in this run. The length of the text has no effect on the record beyond the
		// string stored.
		data.Add ("10025",
		          new ldbDefine.ITEM_DES (10025, //id
		                        1,
		                        "武器",
		                        "障景",
		                        "分寸景,一刃血。", //装备提示
		                        "来源: 关卡掉落",
		                        "功能: 未知",
		                        0,
		                        dataDefine.JOB.Hunter,
		                        40 //需求等级
		          )
		          );
		// 碎霞 is the level-50 Hunter weapon, paired with scroll 11125. Its category text is still
		// 武器 and its int is still 1, identical to the Warrior entries. Only the job argument and
		// the text differ.
		data.Add ("10026",
		          new ldbDefine.ITEM_DES (10026, //id
		                        1,
		                        "武器",
		                        "碎霞",
		                        "日母羲和执此剑驱散云霞,光照万物。", //装备提示
		                        "来源: 关卡掉落",
		                        "功能: 未知",
		                        0,
		                        dataDefine.JOB.Hunter,
		                        50 //需求等级
		          )
		          );
		// 善涟 closes the Hunter run at level 60, and its scroll is 11126, whose tooltip mentions
		// 善涟村 and 蒙恬 as this entry's does. The Assassin run starts next at 10041.
		data.Add ("10027",
		          new ldbDefine.ITEM_DES (10027, //id
		                        1,
		                        "武器",
		                        "善涟",
		                        "古时大将蒙恬喜爱毛笔之形态,特意仿制其形,打造黑骨枪一柄,镶以红玉,赐名善涟。", //装备提示
		                        "来源: 关卡掉落",
		                        "功能: 未知",
		                        0,
		                        dataDefine.JOB.Hunter,
		                        60 //需求等级
		          )
		          );

		// Starts the Assassin run, 10041 to 10047, with JOB.Assassin. The starter 铁爪 requires
		// level 1. The later steps mirror the other runs: 10042 at 10, up to 10047 at 60.
		data.Add ("10041",
		          new ldbDefine.ITEM_DES (10041, //id
		                        1,
		                        "武器",
		                        "铁爪",
		                        "最基本的练习爪,爪刺容易断裂。", //装备提示
		                        "来源: 关卡掉落",
		                        "功能: 未知",
		                        0,
		                        dataDefine.JOB.Assassin,
		                        1 //需求等级
		          )
		          );
		// 诵白 is the Assassin weapon at level 10, paired with scroll 11141, whose function text
		// uses the word 师容. The tooltip mentions 冥域, as does the scroll.
		data.Add ("10042",
		          new ldbDefine.ITEM_DES (10042, //id
		                        1,
		                        "武器",
		                        "诵白",
		                        "爪上刻有冥域密咒,方便时时诵记,是冥域的日常基础训练。", //装备提示
		                        "来源: 关卡掉落",
		                        "功能: 未知",
		                        0,
		                        dataDefine.JOB.Assassin,
		                        10 //需求等级
		          )
		          );
		// 一陌纸 requires level 20 and is paired with scroll 11142. Like every weapon entry here, the
		// source text is "来源: 关卡掉落" and the function text is "功能: 未知". Only name, tooltip, job and
		// level change between these records.
		data.Add ("10043",
		          new ldbDefine.ITEM_DES (10043, //id
		                        1,
		                        "武器",
		                        "一陌纸",
		                        "有蛊嗜吸怨气,一陌纸钱所吸引来的魂魄便足以饱腹。取其形制为爪,阴狠非常。", //装备提示
		                        "来源: 关卡掉落",
		                        "功能: 未知",
		                        0,
		                        dataDefine.JOB.Assassin,
		                        20 //需求等级
		          )
		          );
		// 亏羽 sits at level 30 with scroll 11143. Its tooltip mentions 凤凰, as does the scroll's,
		// which refers to 凤凰一族.
		data.Add ("10044",
		          new ldbDefine.ITEM_DES (10044, //id
		                        1,
		                        "武器",
		                        "亏羽",
		                        "似凤凰羽毛光华绮丽,精致异常。", //装备提示
		                        "来源: 关卡掉落",
		                        "功能: 未知",
		                        0,
		                        dataDefine.JOB.Assassin,
		                        30 //需求等级
		          )
		          );
		// 骨碎补 is the level-40 Assassin weapon, paired with scroll 11144.
		data.Add ("10045",
		          new ldbDefine.ITEM_DES (10045, //id
		                        1,
		                        "武器",
		                        "骨碎补",
		                        "不知何种生物的骨骼敲碎又融合而成,触手极寒,非功力精进者不可戴。", //装备提示
		                        "来源: 关卡掉落",
		                        "功能: 未知",
		                        0,
		                        dataDefine.JOB.Assassin,
		                        40 //需求等级
		          )
		          );
		// 梨花虎 requires level 50, and its scroll is 11145. The tooltip is two short clauses
		// separated by a full-width comma.
		data.Add ("10046",
		          new ldbDefine.ITEM_DES (10046, //id
		                        1,
		                        "武器",
		                        "梨花虎",
		                        "静如梨花白,动如猛虎啸。", //装备提示
		                        "来源: 关卡掉落",
		                        "功能: 未知",
		                        0,
		                        dataDefine.JOB.Assassin,
		                        50 //需求等级
		          )
		          );
		// 紫夺 ends the Assassin run at level 60, paired with scroll 11146. The Magical run starts
		// next at 10061.
		data.Add ("10047",
		          new ldbDefine.ITEM_DES (10047, //id
		                        1,
		                        "武器",
		                        "紫夺",
		                        "被地府驱逐的爪灵,不知正邪,因通灵之力过于霸道,为天界所不齿。", //装备提示
		                        "来源: 关卡掉落",
		                        "功能: 未知",
		                        0,
		                        dataDefine.JOB.Assassin,
		                        60 //需求等级
		          )
		          );

		// Starts the Magical run, 10061 to 10067, with JOB.Magical. This is the last of the four
		// weapon runs. Its starter 铁杖 requires level 1, and the steps continue in 10s to 60.
		data.Add ("10061",
		          new ldbDefine.ITEM_DES (10061, //id
		                        1,
		                        "武器",
		                        "铁杖",
		                        "虽然是为新手准备,可是出奇的沉。还是赶紧换一柄吧。", //装备提示
		                        "来源: 关卡掉落",
		                        "功能: 未知",
		                        0,
		                        dataDefine.JOB.Magical,
		                        1 //需求等级
		          )
		          );
		// 古则 is the Magical weapon at level 10, paired with scroll 11161, whose function text uses
		// the word 玉火 in the position where the other jobs' scrolls say 绝剑, 翻云 or 师容.
		data.Add ("10062",
		          new ldbDefine.ITEM_DES (10062, //id
		                        1,
		                        "武器",
		                        "古则",
		                        "佛门子弟以古人所示的语句为修行的法则,从默诵中得到智慧。", //装备提示
		                        "来源: 关卡掉落",
		                        "功能: 未知",
		                        0,
		                        dataDefine.JOB.Magical,
		                        10 //需求等级
		          )
		          );
		// 游蓝 requires level 20, and its scroll is 11162. Both tooltips mention 阿修罗王.
		data.Add ("10063",
		          new ldbDefine.ITEM_DES (10063, //id
		                        1,
		                        "武器",
		                        "游蓝",
		                        "阿修罗王所食用的物品,被其好战的气息感染而化为一柄法杖。", //装备提示
		                        "来源: 关卡掉落",
		                        "功能: 未知",
		                        0,
		                        dataDefine.JOB.Magical,
		                        20 //需求等级
		          )
		          );

		// 麻三斤 is the level-30 step, with scroll 11163. The tooltip contains the full-width
		// quotation marks “麻三斤”, which need no escaping inside the literal.
		data.Add ("10064",
		          new ldbDefine.ITEM_DES (10064, //id
		                        1,
		                        "武器",
		                        "麻三斤",
		                        "高僧洞山以“麻三斤”解释何为佛道,此法杖得其义理,不拘一格。", //装备提示
		                        "来源: 关卡掉落",
		                        "功能: 未知",
		                        0,
		                        dataDefine.JOB.Magical,
		                        30 //需求等级
		          )
		          );
		// 施无厌 requires level 40 and is paired with scroll 11164. The name 施无厌 appears in the name
		// argument and again inside the tooltip, as separate literals.
		data.Add ("10065",
		          new ldbDefine.ITEM_DES (10065, //id
		                        1,
		                        "武器",
		                        "施无厌",
		                        "施无厌寺藏有佛指示人间的所有经文。该寺众僧合力打造法杖一柄,以寺名命之。", //装备提示
		                        "来源: 关卡掉落",
		                        "功能: 未知",
		                        0,
		                        dataDefine.JOB.Magical,
		                        40 //需求等级
		          )
		          );
		// 炎点 is at level 50, with scroll 11165. Both texts refer to 涅槃.
		data.Add ("10066",
		          new ldbDefine.ITEM_DES (10066, //id
		                        1,
		                        "武器",
		                        "炎点",
		                        "涅槃的猛炎足以烧尽生死,涅槃的极点正是炎点。涅槃之力蕴于此法杖之中。", //装备提示
		                        "来源: 关卡掉落",
		                        "功能: 未知",
		                        0,
		                        dataDefine.JOB.Magical,
		                        50 //需求等级
		          )
		          );
		// 一光三尊 closes the Magical run and the weapon section at level 60, paired with scroll
		// 11166. The armour pieces follow, and they pass JOB.Common rather than a specific job.
		data.Add ("10067",
		          new ldbDefine.ITEM_DES (10067, //id
		                        1,
		                        "武器",
		                        "一光三尊",
		                        "光泽大千,华恩有情,光华之中三尊恒存。法杖所指之处,皆得慈悲。", //装备提示
		                        "来源: 关卡掉落",
		                        "功能: 未知",
		                        0,
		                        dataDefine.JOB.Magical,
		                        60 //需求等级
		          )
		          );

		// Starts the hat run, 10201 to 10206. These pass 2 as the second argument, 帽子 as the
		// category and JOB.Common, and their levels start at 10 because there is no level-1 hat.
		// The matching hat scrolls are 11221 to 11226. So a hat's id ends in 01 to 06, its scroll
		// is in the 1122x block, and the clothes use the other 10/20 offset; the two are not
		// linked by a fixed numeric difference.
		data.Add ("10201",
		          new ldbDefine.ITEM_DES (10201, //id
		                        2,
		                        "帽子",
		                        "有常",
		                        "黎武城中的能人名匠设计缝制的帽子,对于初出江湖的人是个很好的选择。", //装备提示
		                        "来源: 关卡掉落",
		                        "功能: 未知",
		                        0,
		                        dataDefine.JOB.Common,
		                        10 //需求等级
		          )
		          );

		// 必弹 is the level-20 hat, paired with scroll 11222, whose function text says "用于打造20级防具".
		// The hat scrolls repeat the same generic armour wording used for clothes, belts and
		// shoes, so the level in that text is the only part that changes.
		data.Add ("10202",
		          new ldbDefine.ITEM_DES (10202, //id
		                        2,
		                        "帽子",
		                        "必弹",
		                        "功力每深入一层,便弹冠去尘以示新进。", //装备提示
		                        "来源: 关卡掉落",
		                        "功能: 未知",
		                        0,
		                        dataDefine.JOB.Common,
		                        20 //需求等级
		          )
		          );
		// 蝉翅 is the level-30 hat, paired with scroll 11223.
		data.Add ("10203",
		          new ldbDefine.ITEM_DES (10203, //id
		                        2,
		                        "帽子",
		                        "蝉翅",
		                        "七年蛰伏,一夏振鸣。", //装备提示
		                        "来源: 关卡掉落",
		                        "功能: 未知",
		                        0,
		                        dataDefine.JOB.Common,
		                        30 //需求等级
		          )
		          );
		// 却敌 requires level 40, with scroll 11224.
		data.Add ("10204",
		          new ldbDefine.ITEM_DES (10204, //id
		                        2,
		                        "帽子",
		                        "却敌",
		                        "羽扇纶巾,空城却敌。", //装备提示
		                        "来源: 关卡掉落",
		                        "功能: 未知",
		                        0,
		                        dataDefine.JOB.Common,
		                        40 //需求等级
		          )
		          );
		// 庆忌 is the level-50 hat, paired with scroll 11225.
		data.Add ("10205",
		          new ldbDefine.ITEM_DES (10205, //id
		                        2,
		                        "帽子",
		                        "庆忌",
		                        "上古吴国战将庆忌屠妖弑神,死后魂魄凝于其所戴战盔之中。", //装备提示
		                        "来源: 关卡掉落",
		                        "功能: 未知",
		                        0,
		                        dataDefine.JOB.Common,
		                        50 //需求等级
		          )
		          );
		// 不衷灾 ends the hat run at level 60, paired with scroll 11226.
		data.Add ("10206",
		          new ldbDefine.ITEM_DES (10206, //id
		                        2,
		                        "帽子",
		                        "不衷灾",
		                        "嫦娥所造之盔,寓意不明。所戴之人若是不被此盔认可,便死于非命。", //装备提示
		                        "来源: 关卡掉落",
		                        "功能: 未知",
		                        0,
		                        dataDefine.JOB.Common,
		                        60 //需求等级
		          )
		          );

		// A generic unknown-armour entry that passes 3 as the second argument and 防具 as the
		// category. It is added just before the clothes run, which passes the same 3 with the
		// category 衣服. Its level is 0 and its source is 随机奖励, like the other 9000-range entries.
		data.Add ("9002",
		          new ldbDefine.ITEM_DES (9002, //id
		                        3,
		                        "防具",
		                        "未知的防具",
		                        "未知的防具", //装备提示
		                        "来源: 随机奖励",
		                        "功能: 未知",
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );


		// Starts the clothes run, 10221 to 10226, with levels 10 to 60 in steps of 10. Its scrolls
		// are 11201 to 11206, not 1122x. The hats and clothes swap their offsets between the item
		// block and the scroll block, so a scroll id cannot be found by adding a constant to the
		// item id.
		data.Add ("10221",
		          new ldbDefine.ITEM_DES (10221, //id
		                        3,
		                        "衣服",
		                        "避寒暑",
		                        "裁剪合体的上衣,黎武城的爆款。", //装备提示
		                        "来源: 关卡掉落",
		                        "功能: 未知",
		                        0,
		                        dataDefine.JOB.Common,
		                        10 //需求等级
		          )
		          );
		// 纹绮 is the level-20 clothes piece, paired with scroll 11202.
		data.Add ("10222",
		          new ldbDefine.ITEM_DES (10222, //id
		                        3,
		                        "衣服",
		                        "纹绮",
		                        "看似朴素却绣以华丽暗纹,绣线似妖界蚕丝纺成。", //装备提示
		                        "来源: 关卡掉落",
		                        "功能: 未知",
		                        0,
		                        dataDefine.JOB.Common,
		                        20 //需求等级
		          )
		          );
		// 披空 requires level 30, with scroll 11203. Both tooltips mention 织女.
		data.Add ("10223",
		          new ldbDefine.ITEM_DES (10223, //id
		                        3,
		                        "衣服",
		                        "披空",
		                        "天界织女取光之金缕与空之蔚蓝织成,却不知为何此袍法力大减而流落凡间。", //装备提示
		                        "来源: 关卡掉落",
		                        "功能: 未知",
		                        0,
		                        dataDefine.JOB.Common,
		                        30 //需求等级
		          )
		          );
		// 霞沸 is the level-40 piece, paired with scroll 11204.
		data.Add ("10224",
		          new ldbDefine.ITEM_DES (10224, //id
		                        3,
		                        "衣服",
		                        "霞沸",
		                        "隐隐有血光之气,凝视过久便会心生恐惧。", //装备提示
		                        "来源: 关卡掉落",
		                        "功能: 未知",
		                        0,
		                        dataDefine.JOB.Common,
		                        40 //需求等级
		          )
		          );
		// 浴铁 is the level-50 piece, paired with scroll 11205.
		data.Add ("10225",
		          new ldbDefine.ITEM_DES (10225, //id
		                        3,
		                        "衣服",
		                        "浴铁",
		                        "融有十万将士护主意念的铠甲,是某场悲壮战事的见证者。", //装备提示
		                        "来源: 关卡掉落",
		                        "功能: 未知",
		                        0,
		                        dataDefine.JOB.Common,
		                        50 //需求等级
		          )
		          );
		// 水金 ends the clothes run at level 60, paired with scroll 11206. Both texts mention 蚩尤.
		data.Add ("10226",
		          new ldbDefine.ITEM_DES (10226, //id
		                        3,
		                        "衣服",
		                        "水金",
		                        "蚩尤用葛卢之山的水金打造的剑铠,如水温凉。", //装备提示
		                        "来源: 关卡掉落",
		                        "功能: 未知",
		                        0,
		                        dataDefine.JOB.Common,
		                        60 //需求等级
		          )
		          );


		// Starts the belt run, 10241 to 10246. These pass 4 as the second argument and 腰带 as the
		// category, with levels 10 to 60. For belts, the item id and the scroll id do differ by a
		// constant: 10241 pairs with 11241, and so on up to 10246 and 11246.
		data.Add ("10241",
		          new ldbDefine.ITEM_DES (10241, //id
		                        4,
		                        "腰带",
		                        "尾缠",
		                        "长型腰带,绑系不易,在坠入悬崖时却能救人一命。", //装备提示
		                        "来源: 关卡掉落",
		                        "功能: 未知",
		                        0,
		                        dataDefine.JOB.Common,
		                        10 //需求等级
		          )
		          );
		// 钩落 is the level-20 belt, paired with scroll 11242.
		data.Add ("10242",
		          new ldbDefine.ITEM_DES (10242, //id
		                        4,
		                        "腰带",
		                        "钩落",
		                        "历史悠久的制作手艺才能做出这样令人身轻如燕的腰带。", //装备提示
		                        "来源: 关卡掉落",
		                        "功能: 未知",
		                        0,
		                        dataDefine.JOB.Common,
		                        20 //需求等级
		          )
		          );
		// 若虚 requires level 30, with scroll 11243. The tooltip quotes a title in full-width book
		// marks 《》, which are stored in the string as they are.
		data.Add ("10243",
		          new ldbDefine.ITEM_DES (10243, //id
		                        4,
		                        "腰带",
		                        "若虚",
		                        "诗人若虚在奈何桥上吟《忘川花魂妪》,孟婆很是无奈,赠与其腰带一条。", //装备提示
		                        "来源: 关卡掉落",
		                        "功能: 未知",
		                        0,
		                        dataDefine.JOB.Common,
		                        30 //需求等级
		          )
		          );
		// 择端 is the level-40 belt, paired with scroll 11244, whose tooltip also mentions a
		// painting.
		data.Add ("10244",
		          new ldbDefine.ITEM_DES (10244, //id
		                        4,
		                        "腰带",
		                        "择端",
		                        "画师择端死后于阴间绘《盂兰出水图》,五道将军十分喜欢,赠与其腰带一条。", //装备提示
		                        "来源: 关卡掉落",
		                        "功能: 未知",
		                        0,
		                        dataDefine.JOB.Common,
		                        40 //需求等级
		          )
		          );
		// 割湖 is the level-50 belt, paired with scroll 11245. Both texts mention 女魃 and 应龙.
		data.Add ("10245",
		          new ldbDefine.ITEM_DES (10245, //id
		                        4,
		                        "腰带",
		                        "割湖",
		                        "鼎湖之中多珚玉,女魃割湖取玉,做腰带一条赠与应龙。", //装备提示
		                        "来源: 关卡掉落",
		                        "功能: 未知",
		                        0,
		                        dataDefine.JOB.Common,
		                        50 //需求等级
		          )
		          );
		// 束魔 ends the belt run at level 60, paired with scroll 11246. Both texts mention 大黑天.
		data.Add ("10246",
		          new ldbDefine.ITEM_DES (10246, //id
		                        4,
		                        "腰带",
		                        "束魔",
		                        "魔神大黑天肆虐无度,被神秘者封印入此带之中,时有挣脱之心。", //装备提示
		                        "来源: 关卡掉落",
		                        "功能: 未知",
		                        0,
		                        dataDefine.JOB.Common,
		                        60 //需求等级
		          )
		          );


		// Starts the shoe run, 10261 to 10266. These pass 5 as the second argument and 鞋子 as the
		// category, with levels 10 to 60. Their scrolls are 11261 to 11266, at the same +1000
		// offset the belts use.
		data.Add ("10261",
		          new ldbDefine.ITEM_DES (10261, //id
		                        5,
		                        "鞋子",
		                        "杂采",
		                        "取十地之丝做成的履鞋,舒适轻便。", //装备提示
		                        "来源: 关卡掉落",
		                        "功能: 未知",
		                        0,
		                        dataDefine.JOB.Common,
		                        10 //需求等级
		          )
		          );
		// 上穷 is the level-20 shoe, paired with scroll 11262. Both texts mention 行者霞客.
		data.Add ("10262",
		          new ldbDefine.ITEM_DES (10262, //id
		                        5,
		                        "鞋子",
		                        "上穷",
		                        "行者霞客游遍九州,机缘巧合高登天界,某仙美其达雅,赠与此鞋。", //装备提示
		                        "来源: 关卡掉落",
		                        "功能: 未知",
		                        0,
		                        dataDefine.JOB.Common,
		                        20 //需求等级
		          )
		          );
		// 渐无书 requires level 30, with scroll 11263.
		data.Add ("10263",
		          new ldbDefine.ITEM_DES (10263, //id
		                        5,
		                        "鞋子",
		                        "渐无书",
		                        "渐行,渐远,渐无书。", //装备提示
		                        "来源: 关卡掉落",
		                        "功能: 未知",
		                        0,
		                        dataDefine.JOB.Common,
		                        30 //需求等级
		          )
		          );
		// 行雪 is the level-40 shoe, paired with scroll 11264.
		data.Add ("10264",
		          new ldbDefine.ITEM_DES (10264, //id
		                        5,
		                        "鞋子",
		                        "行雪",
		                        "贫苦时穿着鞋面走在雪中而被嘲笑,入阴司后炼此鞋置于凡间。", //装备提示
		                        "来源: 关卡掉落",
		                        "功能: 未知",
		                        0,
		                        dataDefine.JOB.Common,
		                        40 //需求等级
		          )
		          );
		// 降坤 is the level-50 shoe, paired with scroll 11265. The tooltip ends with a full-width
		// dash "——" followed by an attribution. This is plain text in the string, not NGUI markup,
		// so it appears exactly as written.
		data.Add ("10265",
		          new ldbDefine.ITEM_DES (10265, //id
		                        5,
		                        "鞋子",
		                        "降坤",
		                        "帝堕,欲再登殿,践地而起,地沉三十三丈,坤不宁。——无名氏记载", //装备提示
		                        "来源: 关卡掉落",
		                        "功能: 未知",
		                        0,
		                        dataDefine.JOB.Common,
		                        50 //需求等级
		          )
		          );
		// 冽乾 ends the shoe run at level 60, paired with scroll 11266. Its tooltip uses the same
		// dash-and-attribution form as 降坤 above.
		data.Add ("10266",
		          new ldbDefine.ITEM_DES (10266, //id
		                        5,
		                        "鞋子",
		                        "冽乾",
		                        "王怒,临天一踏,冰冻九重,霜覆三千,乾不安。——无名氏记载", //装备提示
		                        "来源: 关卡掉落",
		                        "功能: 未知",
		                        0,
		                        dataDefine.JOB.Common,
		                        60 //需求等级
		          )
		          );

		// Starts the necklace run, 10281 to 10286. These pass 6 as the second argument and 项链 as
		// the category. Unlike the other armour, the levels are not a 10-step ladder: the first
		// three require 25 and the last three require 55. The scrolls 11281 to 11286 state the
		// same 25 and 55 in their function texts.
		data.Add ("10281",
		          new ldbDefine.ITEM_DES (10281, //id
		                        6,
		                        "项链",
		                        "决疑",
		                        "戴以决疑,不疑何戴。", //装备提示
		                        "来源: 关卡掉落",
		                        "功能: 未知",
		                        0,
		                        dataDefine.JOB.Common,
		                        25 //需求等级
		          )
		          );
		// 陆离 is the second level-25 necklace, paired with scroll 11282. Three necklaces share each
		// level, so the level alone does not pick out one item; the id does.
		data.Add ("10282",
		          new ldbDefine.ITEM_DES (10282, //id
		                        6,
		                        "项链",
		                        "陆离",
		                        "本是通体蔚蓝,不知何人之血渗于其中。", //装备提示
		                        "来源: 关卡掉落",
		                        "功能: 未知",
		                        0,
		                        dataDefine.JOB.Common,
		                        25 //需求等级
		          )
		          );
		// 弦惊 is the last level-25 necklace, paired with scroll 11283.
		data.Add ("10283",
		          new ldbDefine.ITEM_DES (10283, //id
		                        6,
		                        "项链",
		                        "弦惊",
		                        "若佩戴之人行动处事过于缓慢,此佩便会发出弦鸣声来警醒。", //装备提示
		                        "来源: 关卡掉落",
		                        "功能: 未知",
		                        0,
		                        dataDefine.JOB.Common,
		                        25 //需求等级
		          )
		          );
		// 奔戎 is the first level-55 necklace, paired with scroll 11284. The jump from 25 to 55
		// happens between this entry and the one before it.
		data.Add ("10284",
		          new ldbDefine.ITEM_DES (10284, //id
		                        6,
		                        "项链",
		                        "奔戎",
		                        "上古战将奔戎取左臂之血解天子之渴,天子嘉其忠勇,赐以此玉,后人缀为项链。", //装备提示
		                        "来源: 关卡掉落",
		                        "功能: 未知",
		                        0,
		                        dataDefine.JOB.Common,
		                        55 //需求等级
		          )
		          );
		// 桂焚 is a level-55 necklace, paired with scroll 11285. Both texts mention 绿桂 and 飞蛾.
		data.Add ("10285",
		          new ldbDefine.ITEM_DES (10285, //id
		                        6,
		                        "项链",
		                        "桂焚",
		                        "炎皇焚绿桂之膏照夜,忽有飞蛾衔火而死,即成宝石。", //装备提示
		                        "来源: 关卡掉落",
		                        "功能: 未知",
		                        0,
		                        dataDefine.JOB.Common,
		                        55 //需求等级
		          )
		          );
		// 清让 ends the necklace run at level 55, paired with scroll 11286.
		data.Add ("10286",
		          new ldbDefine.ITEM_DES (10286, //id
		                        6,
		                        "项链",
		                        "清让",
		                        "有满姓者,飘游不定,喜怒无常。某日弃石一枚,再无踪迹。", //装备提示
		                        "来源: 关卡掉落",
		                        "功能: 未知",
		                        0,
		                        dataDefine.JOB.Common,
		                        55 //需求等级
		          )
		          );
		// Starts the accessory run, 10301 to 10306. These pass 7 as the second argument and 饰品 as
		// the category, with numbered placeholder names 饰品1 to 饰品6, the tooltip 未知物品 and level 0.
		// Their text arguments differ from the armour runs', so lookups that show this kind of
		// item display those literals as written.
		data.Add ("10301",
		          new ldbDefine.ITEM_DES (10301, //id
		                        7,
		                        "饰品",
		                        "饰品1",
		                        "未知物品", //装备提示
		                        "功能: 未知",
		                        "功能：未知",
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// 饰品2 has the same arguments as 饰品1 apart from its id, key and name.
		data.Add ("10302",
		          new ldbDefine.ITEM_DES (10302, //id
		                        7,
		                        "饰品",
		                        "饰品2",
		                        "未知物品", //装备提示
		                        "功能: 未知",
		                        "功能：未知",
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// 饰品3 follows the same pattern, with only id, key and name changing.
		data.Add ("10303",
		          new ldbDefine.ITEM_DES (10303, //id
		                        7,
		                        "饰品",
		                        "饰品3",
		                        "未知物品", //装备提示
		                        "功能: 未知",
		                        "功能：未知",
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// 饰品4 follows the same pattern.
		data.Add ("10304",
		          new ldbDefine.ITEM_DES (10304, //id
		                        7,
		                        "饰品",
		                        "饰品4",
		                        "未知物品", //装备提示
		                        "功能: 未知",
		                        "功能：未知",
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// 饰品5 follows the same pattern.
		data.Add ("10305",
		          new ldbDefine.ITEM_DES (10305, //id
		                        7,
		                        "饰品",
		                        "饰品5",
		                        "未知物品", //装备提示
		                        "功能: 未知",
		                        "功能：未知",
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// 饰品6 is the last accessory. The fashion sets follow, starting at 10311.
		data.Add ("10306",
		          new ldbDefine.ITEM_DES (10306, //id
		                        7,
		                        "饰品",
		                        "饰品6",
		                        "未知物品", //装备提示
		                        "功能: 未知",
		                        "功能：未知",
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// Starts the fashion sets. These pass 8 as the second argument, 时装 as the category, "来源:
		// 商店购买" and level 1. Each job gets its own pair of ids, 103X1 for 黎狮套 and 103X2 for 炎龙套,
		// where X is 1 for Warrior, 2 for Hunter, 3 for Assassin and 4 for Magical. The texts are
		// repeated word for word in all four pairs, so changing a set's description means editing
		// four entries.
		data.Add ("10311",
		          new ldbDefine.ITEM_DES (10311, //id
		                        8,
		                        "时装",
		                        "黎狮套",
		                        "以狮虎为形象的狮虎帽,威风凛凛,制作工艺精巧。", //装备提示
		                        "来源: 商店购买",
		                        "功能: 未知",
		                        0,
		                        dataDefine.JOB.Warrior,
		                        1 //需求等级
		          )
		          );
		// 炎龙套 for Warrior. Its tooltip uses a full-width comma "，", while the 黎狮套 tooltip uses
		// ASCII commas. The strings are stored exactly as typed, and the same 炎龙套 text is repeated
		// at 10322, 10332 and 10342.
		data.Add ("10312",
		          new ldbDefine.ITEM_DES (10312, //id
		                        8,
		                        "时装",
		                        "炎龙套",
		                        "以炎龙为形象的赤红战甲，享有龙之霸权。", //装备提示
		                        "来源: 商店购买",
		                        "功能: 未知",
		                        0,
		                        dataDefine.JOB.Warrior,
		                        1 //需求等级
		          )
		          );

		// The Hunter copy of 黎狮套. It is identical to 10311 except for the id, the key and
		// JOB.Hunter.
		data.Add ("10321",
		          new ldbDefine.ITEM_DES (10321, //id
		                        8,
		                        "时装",
		                        "黎狮套",
		                        "以狮虎为形象的狮虎帽,威风凛凛,制作工艺精巧。", //装备提示
		                        "来源: 商店购买",
		                        "功能: 未知",
		                        0,
		                        dataDefine.JOB.Hunter,
		                        1 //需求等级
		          )
		          );
		// The Hunter copy of 炎龙套, matching 10312 except for the id, the key and the job.
		data.Add ("10322",
		          new ldbDefine.ITEM_DES (10322, //id
		                        8,
		                        "时装",
		                        "炎龙套",
		                        "以炎龙为形象的赤红战甲，享有龙之霸权。", //装备提示
		                        "来源: 商店购买",
		                        "功能: 未知",
		                        0,
		                        dataDefine.JOB.Hunter,
		                        1 //需求等级
		          )
		          );
		// The Assassin copy of 黎狮套, at 10331.
		data.Add ("10331",
		          new ldbDefine.ITEM_DES (10331, //id
		                        8,
		                        "时装",
		                        "黎狮套",
		                        "以狮虎为形象的狮虎帽,威风凛凛,制作工艺精巧。", //装备提示
		                        "来源: 商店购买",
		                        "功能: 未知",
		                        0,
		                        dataDefine.JOB.Assassin,
		                        1 //需求等级
		          )
		          );
		// The Assassin copy of 炎龙套, at 10332.
		data.Add ("10332",
		          new ldbDefine.ITEM_DES (10332, //id
		                        8,
		                        "时装",
		                        "炎龙套",
		                        "以炎龙为形象的赤红战甲，享有龙之霸权。", //装备提示
		                        "来源: 商店购买",
		                        "功能: 未知",
		                        0,
		                        dataDefine.JOB.Assassin,
		                        1 //需求等级
		          )
		          );

		// The Magical copy of 黎狮套, at 10341.
		data.Add ("10341",
		          new ldbDefine.ITEM_DES (10341, //id
		                        8,
		                        "时装",
		                        "黎狮套",
		                        "以狮虎为形象的狮虎帽,威风凛凛,制作工艺精巧。", //装备提示
		                        "来源: 商店购买",
		                        "功能: 未知",
		                        0,
		                        dataDefine.JOB.Magical,
		                        1 //需求等级
		          )
		          );
		// The Magical copy of 炎龙套, which ends the fashion sets. The crafting materials start next
		// at 11001.
		data.Add ("10342",
		          new ldbDefine.ITEM_DES (10342, //id
		                        8,
		                        "时装",
		                        "炎龙套",
		                        "以炎龙为形象的赤红战甲，享有龙之霸权。", //装备提示
		                        "来源: 商店购买",
		                        "功能: 未知",
		                        0,
		                        dataDefine.JOB.Magical,
		                        1 //需求等级
		          )
		          );


		// Starts the crafting materials. These pass 20 as the second argument, 打造材料 as the
		// category, JOB.Common and level 0. They come in groups of seven per region: six numbered
		// stage drops, then one named boss drop, here 句芒 at 11007. Each group's region name
		// appears only in the source text, such as "边春滩1掉落".
		data.Add ("11001",
		          new ldbDefine.ITEM_DES (11001, //id
		                        20,
		                        "打造材料",
		                        "海底士卒之心",
		                        "忠实的虾兵蟹将,携带着忠实的心", //装备提示
		                        "来源: 边春滩1掉落", //来源
		                        "功能: 用于打造装备", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The drop from the second 边春滩 stage. The tooltip and the function text "功能: 用于打造装备" are
		// shared by the whole material run apart from the tooltip wording.
		data.Add ("11002",
		          new ldbDefine.ITEM_DES (11002, //id
		                        20,
		                        "打造材料",
		                        "海底奇珍",
		                        "海洋深处沉睡着的宝珠,极其珍贵", //装备提示
		                        "来源: 边春滩2掉落", //来源
		                        "功能: 用于打造装备", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The drop from the third 边春滩 stage.
		data.Add ("11003",
		          new ldbDefine.ITEM_DES (11003, //id
		                        20,
		                        "打造材料",
		                        "粼光贝",
		                        "在沙滩边随处可见闪闪发光的贝壳", //装备提示
		                        "来源: 边春滩3掉落", //来源
		                        "功能: 用于打造装备", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The drop from the fourth 边春滩 stage. Its tooltip mentions the 边春滩 精怪 again.
		data.Add ("11004",
		          new ldbDefine.ITEM_DES (11004, //id
		                        20,
		                        "打造材料",
		                        "听海螺",
		                        "边春滩精怪们用的通讯装备", //装备提示
		                        "来源: 边春滩4掉落", //来源
		                        "功能: 用于打造装备", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The drop from the fifth 边春滩 stage.
		data.Add ("11005",
		          new ldbDefine.ITEM_DES (11005, //id
		                        20,
		                        "打造材料",
		                        "东洋忍蛙卷轴",
		                        "远洋在外修炼的忍蛙记录了东洋的秘术", //装备提示
		                        "来源: 边春滩5掉落", //来源
		                        "功能: 用于打造装备", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The drop from the sixth 边春滩 stage, the last numbered stage in this region.
		data.Add ("11006",
		          new ldbDefine.ITEM_DES (11006, //id
		                        20,
		                        "打造材料",
		                        "深水之力",
		                        "异常沉重的魔器,普通人根本无法携带", //装备提示
		                        "来源: 边春滩6掉落", //来源
		                        "功能: 用于打造装备", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// 边春滩's boss drop, which completes the first group of seven. The source text names the
		// boss, 句芒, instead of a stage number.
		data.Add ("11007",
		          new ldbDefine.ITEM_DES (11007, //id
		                        20,
		                        "打造材料",
		                        "春神之触",
		                        "只要插到土里,便一夜长成大树,非常之神奇", //装备提示
		                        "来源: 边春滩句芒掉落", //来源
		                        "功能: 用于打造装备", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// Starts the 仑者之林 group, 11008 to 11014. The pattern matches the first group: six numbered
		// stage drops, then the 帝江 boss drop at 11014.
		data.Add ("11008",
		          new ldbDefine.ITEM_DES (11008, //id
		                        20,
		                        "打造材料",
		                        "孤寂荒野之心",
		                        "形单影只的妖怪都有一颗荒野之心", //装备提示
		                        "来源: 仑者之林1掉落", //来源
		                        "功能: 用于打造装备", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The drop from the second 仑者之林 stage.
		data.Add ("11009",
		          new ldbDefine.ITEM_DES (11009, //id
		                        20,
		                        "打造材料",
		                        "染血的藏宝袋",
		                        "落单的商人携带的藏宝袋,妖怪洗劫后带在身上", //装备提示
		                        "来源: 仑者之林2掉落", //来源
		                        "功能: 用于打造装备", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The drop from the third 仑者之林 stage.
		data.Add ("11010",
		          new ldbDefine.ITEM_DES (11010, //id
		                        20,
		                        "打造材料",
		                        "荒原韧性",
		                        "盛产的宝玉,据说拥有神奇的力量", //装备提示
		                        "来源: 仑者之林3掉落", //来源
		                        "功能: 用于打造装备", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The drop from the fourth 仑者之林 stage.
		data.Add ("11011",
		          new ldbDefine.ITEM_DES (11011, //id
		                        20,
		                        "打造材料",
		                        "被遗忘的信物",
		                        "相爱的人互相赠送的信物,被妖怪诅咒便弃之", //装备提示
		                        "来源: 仑者之林4掉落", //来源
		                        "功能: 用于打造装备", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The drop from the fifth 仑者之林 stage.
		data.Add ("11012",
		          new ldbDefine.ITEM_DES (11012, //id
		                        20,
		                        "打造材料",
		                        "护身泥甲",
		                        "被精怪用魔力赋予了极高的防御力", //装备提示
		                        "来源: 仑者之林5掉落", //来源
		                        "功能: 用于打造装备", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The drop from the sixth 仑者之林 stage. Its tooltip uses full-width question marks "？",
		// which are stored as they are.
		data.Add ("11013",
		          new ldbDefine.ITEM_DES (11013, //id
		                        20,
		                        "打造材料",
		                        "冥界响尾",
		                        "是真龙？亦是蛇尾？被切断后还能发出沙沙的响声", //装备提示
		                        "来源: 仑者之林6掉落", //来源
		                        "功能: 用于打造装备", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// 仑者之林's boss drop, naming 帝江 in the source text.
		data.Add ("11014",
		          new ldbDefine.ITEM_DES (11014, //id
		                        20,
		                        "打造材料",
		                        "春意盎然之羽",
		                        "给予携带者吉运,可治各种病疾", //装备提示
		                        "来源: 仑者之林帝江掉落", //来源
		                        "功能: 用于打造装备", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// Starts the 浮玉之木 group, 11015 to 11021, which ends with the 白咎 boss drop.
		data.Add ("11015",
		          new ldbDefine.ITEM_DES (11015, //id
		                        20,
		                        "打造材料",
		                        "苍绿林间之心",
		                        "被山海钦点,植物化有了苍绿之心,化身而成人形", //装备提示
		                        "来源: 浮玉之木1掉落", //来源
		                        "功能: 用于打造装备", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The drop from the second 浮玉之木 stage.
		data.Add ("11016",
		          new ldbDefine.ITEM_DES (11016, //id
		                        20,
		                        "打造材料",
		                        "竹之花",
		                        "竹林里面少见而稀有的花", //装备提示
		                        "来源: 浮玉之木2掉落", //来源
		                        "功能: 用于打造装备", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The drop from the third 浮玉之木 stage.
		data.Add ("11017",
		          new ldbDefine.ITEM_DES (11017, //id
		                        20,
		                        "打造材料",
		                        "明亮蚕茧",
		                        "桑蚕树上,带有魔力的蚕羽化留下来的蚕茧", //装备提示
		                        "来源: 浮玉之木3掉落", //来源
		                        "功能: 用于打造装备", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The drop from the fourth 浮玉之木 stage.
		data.Add ("11018",
		          new ldbDefine.ITEM_DES (11018, //id
		                        20,
		                        "打造材料",
		                        "竹笛",
		                        "妖怪用竹子做的笛子", //装备提示
		                        "来源: 浮玉之木4掉落", //来源
		                        "功能: 用于打造装备", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The drop from the fifth 浮玉之木 stage.
		data.Add ("11019",
		          new ldbDefine.ITEM_DES (11019, //id
		                        20,
		                        "打造材料",
		                        "灵兽之息",
		                        "稀有神兽麒麟的角,极其珍贵难以采得", //装备提示
		                        "来源: 浮玉之木5掉落", //来源
		                        "功能: 用于打造装备", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The drop from the sixth 浮玉之木 stage.
		data.Add ("11020",
		          new ldbDefine.ITEM_DES (11020, //id
		                        20,
		                        "打造材料",
		                        "天地霸气",
		                        "集万物之精华,拥有王的气质,极具威慑力", //装备提示
		                        "来源: 浮玉之木6掉落", //来源
		                        "功能: 用于打造装备", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// 浮玉之木's boss drop. The boss name 白咎 appears in both the item name and the source text, as
		// separate literals.
		data.Add ("11021",
		          new ldbDefine.ITEM_DES (11021, //id
		                        20,
		                        "打造材料",
		                        "白咎枝叶",
		                        "白咎身上的枝叶,具有很强生命力", //装备提示
		                        "来源: 浮玉之木白咎掉落", //来源
		                        "功能: 用于打造装备", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// Starts the 羽碑 group, 11022 to 11028, which ends with the 梼杌 boss drop.
		data.Add ("11022",
		          new ldbDefine.ITEM_DES (11022, //id
		                        20,
		                        "打造材料",
		                        "鬼魅恐惧之心",
		                        "其拥有的精怪已死,还是能散发出鬼惑之力", //装备提示
		                        "来源: 羽碑1掉落", //来源
		                        "功能: 用于打造装备", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The drop from the second 羽碑 stage.
		data.Add ("11023",
		          new ldbDefine.ITEM_DES (11023, //id
		                        20,
		                        "打造材料",
		                        "紫色毒囊",
		                        "巫师专门用来炼就巫蛊之术用的毒囊", //装备提示
		                        "来源: 羽碑2掉落", //来源
		                        "功能: 用于打造装备", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The drop from the third 羽碑 stage.
		data.Add ("11024",
		          new ldbDefine.ITEM_DES (11024, //id
		                        20,
		                        "打造材料",
		                        "饥渴精华",
		                        "稀有精怪怪掉落的精华,会不断的吸收携带者精气", //装备提示
		                        "来源: 羽碑3掉落", //来源
		                        "功能: 用于打造装备", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The drop from the fourth 羽碑 stage.
		data.Add ("11025",
		          new ldbDefine.ITEM_DES (11025, //id
		                        20,
		                        "打造材料",
		                        "惧之角",
		                        "不知名怪物的巨大之角,精怪见了都会畏惧三分", //装备提示
		                        "来源: 羽碑4掉落", //来源
		                        "功能: 用于打造装备", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The drop from the fifth 羽碑 stage.
		data.Add ("11026",
		          new ldbDefine.ITEM_DES (11026, //id
		                        20,
		                        "打造材料",
		                        "残酷凶器",
		                        "被精怪的血浸染的宝刀", //装备提示
		                        "来源: 羽碑5掉落", //来源
		                        "功能: 用于打造装备", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The drop from the sixth 羽碑 stage.
		data.Add ("11027",
		          new ldbDefine.ITEM_DES (11027, //id
		                        20,
		                        "打造材料",
		                        "紫金剧毒瓶",
		                        "高级巫师专门用来炼就巫蛊之术用的毒瓶", //装备提示
		                        "来源: 羽碑6掉落", //来源
		                        "功能: 用于打造装备", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// 羽碑's boss drop, naming 梼杌.
		data.Add ("11028",
		          new ldbDefine.ITEM_DES (11028, //id
		                        20,
		                        "打造材料",
		                        "梼杌断角",
		                        "还带有梼杌血的残角", //装备提示
		                        "来源: 羽碑梼杌掉落", //来源
		                        "功能: 用于打造装备", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// Starts the 毅国 group, 11029 to 11035, which ends with the 无谓 boss drop.
		data.Add ("11029",
		          new ldbDefine.ITEM_DES (11029, //id
		                        20,
		                        "打造材料",
		                        "妖气弥漫之心",
		                        "被山海钦点,动物有了妖漫之心,化身而成人形", //装备提示
		                        "来源: 毅国1掉落", //来源
		                        "功能: 用于打造装备", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The drop from the second 毅国 stage.
		data.Add ("11030",
		          new ldbDefine.ITEM_DES (11030, //id
		                        20,
		                        "打造材料",
		                        "雪白羽毛",
		                        "雪衣女的羽毛,传说获得者能收获幸福", //装备提示
		                        "来源: 毅国2掉落", //来源
		                        "功能: 用于打造装备", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The drop from the third 毅国 stage.
		data.Add ("11031",
		          new ldbDefine.ITEM_DES (11031, //id
		                        20,
		                        "打造材料",
		                        "迷乱之尾",
		                        "妖狐的尾巴,能迷乱妖兽,也能迷乱人心", //装备提示
		                        "来源: 毅国3掉落", //来源
		                        "功能: 用于打造装备", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The drop from the fourth 毅国 stage.
		data.Add ("11032",
		          new ldbDefine.ITEM_DES (11032, //id
		                        20,
		                        "打造材料",
		                        "深渊手镯",
		                        "妖仙佩戴过的手镯,被小精怪们模仿着做了很多", //装备提示
		                        "来源: 毅国4掉落", //来源
		                        "功能: 用于打造装备", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The drop from the fifth 毅国 stage.
		data.Add ("11033",
		          new ldbDefine.ITEM_DES (11033, //id
		                        20,
		                        "打造材料",
		                        "月光灯笼",
		                        "保存了月光的灯笼,夜间的精怪也能在白天活动", //装备提示
		                        "来源: 毅国5掉落", //来源
		                        "功能: 用于打造装备", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The drop from the sixth 毅国 stage.
		data.Add ("11034",
		          new ldbDefine.ITEM_DES (11034, //id
		                        20,
		                        "打造材料",
		                        "杨靖的霸云靴",
		                        "战国时代传下来的古将军战靴", //装备提示
		                        "来源: 毅国6掉落", //来源
		                        "功能: 用于打造装备", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// 毅国's boss drop, naming 无谓.
		data.Add ("11035",
		          new ldbDefine.ITEM_DES (11035, //id
		                        20,
		                        "打造材料",
		                        "迷惘青丝",
		                        "精怪吐丝,无法轻易砍断,可以用做耐性好的材料", //装备提示
		                        "来源: 毅国无谓掉落", //来源
		                        "功能: 用于打造装备", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// Starts the 守郊 group, 11036 to 11042. This is the sixth and last region, and it ends with
		// the 山海 boss drop. The same six regions appear, in the same order, in the treasure maps
		// 11301 to 11306.
		data.Add ("11036",
		          new ldbDefine.ITEM_DES (11036, //id
		                        20,
		                        "打造材料",
		                        "神魔乱舞之心",
		                        "辅佐在山海身边的猛将带有的魔物之心", //装备提示
		                        "来源: 守郊1掉落", //来源
		                        "功能: 用于打造装备", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The drop from the second 守郊 stage.
		data.Add ("11037",
		          new ldbDefine.ITEM_DES (11037, //id
		                        20,
		                        "打造材料",
		                        "童真铃铛",
		                        "妖童挂在身上的铃铛", //装备提示
		                        "来源: 守郊2掉落", //来源
		                        "功能: 用于打造装备", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The drop from the third 守郊 stage.
		data.Add ("11038",
		          new ldbDefine.ITEM_DES (11038, //id
		                        20,
		                        "打造材料",
		                        "极恶精华",
		                        "不断的吸食携带者的怜悯之心,使其极具险恶", //装备提示
		                        "来源: 守郊3掉落", //来源
		                        "功能: 用于打造装备", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The drop from the fourth 守郊 stage.
		data.Add ("11039",
		          new ldbDefine.ITEM_DES (11039, //id
		                        20,
		                        "打造材料",
		                        "仙界精魄",
		                        "在仙界修行的妖怪,死后在留下的精魄", //装备提示
		                        "来源: 守郊4掉落", //来源
		                        "功能: 用于打造装备", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The drop from the fifth 守郊 stage.
		data.Add ("11040",
		          new ldbDefine.ITEM_DES (11040, //id
		                        20,
		                        "打造材料",
		                        "小圣毫毛",
		                        "孙悟空的徒弟小圣身上的毫毛", //装备提示
		                        "来源: 守郊5掉落", //来源
		                        "功能: 用于打造装备", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The drop from the sixth 守郊 stage.
		data.Add ("11041",
		          new ldbDefine.ITEM_DES (11041, //id
		                        20,
		                        "打造材料",
		                        "真实之眼",
		                        "有能看穿一切能力,和预知未来的真实之眼", //装备提示
		                        "来源: 守郊6掉落", //来源
		                        "功能: 用于打造装备", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// 守郊's boss drop, naming 山海. It closes the material run; ids 11043 to 11087 are not used
		// in this table.
		data.Add ("11042",
		          new ldbDefine.ITEM_DES (11042, //id
		                        20,
		                        "打造材料",
		                        "邪魔崩雷铠",
		                        "附有法力灭烬的邪恶铠甲", //装备提示
		                        "来源: 守郊山海掉落", //来源
		                        "功能: 用于打造装备", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// Starts three soul-stone tiers, 11088 to 11090. They still pass 20 as the second
		// argument, but the category text is now 消耗品. They are among the few entries here with a
		// nonzero value in the int just before the job: 1, 2 and 3 across the tiers.
		data.Add ("11088",
		          new ldbDefine.ITEM_DES (11088, //id
		                        20,
		                        "消耗品",
		                        "1级魂石",
		                        "此原石可以提升1％武器吸附的效果", //装备提示
		                        "来源: 地图BOSS掉落", //来源
		                        "功能: 用于器魂强化", //效果描述
		                        1,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The second soul-stone tier, which passes 2 in that int slot. It is otherwise identical
		// to 11088 apart from the name and the tooltip's percentage.
		data.Add ("11089",
		          new ldbDefine.ITEM_DES (11089, //id
		                        20,
		                        "消耗品",
		                        "2级魂石",
		                        "此原石可以提升2％武器吸附的效果", //装备提示
		                        "来源: 地图BOSS掉落", //来源
		                        "功能: 用于器魂强化", //效果描述
		                        2,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The third soul-stone tier, which passes 3.
		data.Add ("11090",
		          new ldbDefine.ITEM_DES (11090, //id
		                        20,
		                        "消耗品",
		                        "3级魂石",
		                        "此原石可以提升3％武器吸附的效果", //装备提示
		                        "来源: 地图BOSS掉落", //来源
		                        "功能: 用于器魂强化", //效果描述
		                        3,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );

		// A consumable with 20 as the second argument and category 消耗品. It shares that second
		// value with the crafting materials above, so the category text, not that int, separates
		// the two kinds in this table.
		data.Add ("11093",
		          new ldbDefine.ITEM_DES (11093, //id
		                        20,
		                        "消耗品",
		                        "武学残卷",
		                        "记载着精妙修炼武器之法的残卷", //装备提示
		                        "来源: 试炼BOSS掉落", //来源
		                        "功能: 用于武学修炼", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// A pet item whose function text is "遗忘宠物技能". The int before the job goes back to 0.
		data.Add ("11094",
		          new ldbDefine.ITEM_DES (11094, //id
		                        20,
		                        "消耗品",
		                        "忘却丹",
		                        "给宠物使用以后可以忘记某个技能", //装备提示
		                        "来源: 地图BOSS掉落", //来源
		                        "功能: 遗忘宠物技能", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );

		// The tooltip ends with three ASCII exclamation marks. They are plain characters in the
		// string, and unlike "[" they play no part in NGUI markup.
		data.Add ("11095",
		          new ldbDefine.ITEM_DES (11095, //id
		                        20,
		                        "消耗品",
		                        "信鸽",
		                        "好东西,可以给你的好友送礼物咯!!!", //装备提示
		                        "来源: VIP特权", //来源
		                        "功能: 给好友发送物品", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// Its function text is "功能: 关卡扫荡", and its source is the ordinary stage drop.
		data.Add ("11096",
		          new ldbDefine.ITEM_DES (11096, //id
		                        20,
		                        "消耗品",
		                        "除妖令",
		                        "当已被消灭的魔物再次来临,便可出示此令牌", //装备提示
		                        "来源: 关卡掉落", //来源
		                        "功能: 关卡扫荡", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );


		// The base currency entry, 钱币, whose source text is "来源: 任务获得".
		data.Add ("11097",
		          new ldbDefine.ITEM_DES (11097, //id
		                        20,
		                        "消耗品",
		                        "钱币",
		                        "神夏通用货币,能满足买买买的欲望", //装备提示
		                        "来源: 任务获得", //来源
		                        "功能: 基础货币", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// This Add uses key "11192" between 11097 and 11098, so the calls do not follow id order.
		// Keys only need to be distinct for Add to succeed; their order has no effect on lookups.
		data.Add ("11192",
		          new ldbDefine.ITEM_DES (11192, //id
		                        20,
		                        "消耗品",
		                        "元宝",
		                        "那谁谁谁说的：没有元宝怎么变强！", //装备提示
		                        "来源: 充值获得", //来源
		                        "功能: 高级货币", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		
		// An entry whose name and texts are the same as 11192's, under its own key, so the two
		// records are independent. Changing the wording of one does not affect the other.
		data.Add ("11098",
		          new ldbDefine.ITEM_DES (11098, //id
		                        20,
		                        "消耗品",
		                        "元宝",
		                        "那谁谁谁说的：没有元宝怎么变强！", //装备提示
		                        "来源: 充值获得", //来源
		                        "功能: 高级货币", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );

		// The last of the 1109x consumables, named 体力. The source and function texts both contain
		// only 体力 after their prefixes.
		data.Add ("11099",
		          new ldbDefine.ITEM_DES (11099, //id
		                        20,
		                        "消耗品",
		                        "体力",
		                        "少侠,没有充足的体力是无法踏上征途的哦", //装备提示
		                        "来源: 体力", //来源
		                        "功能: 体力", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );


		// Starts the forging scrolls with a random weapon-voucher placeholder. It passes 21 as the
		// second argument, which all the weapon and armour scrolls below share. Its category is
		// written 武器打造券, while the named scrolls use 武器打造卷; the strings are stored as typed.
		data.Add ("9003",
		          new ldbDefine.ITEM_DES (9003, //id
		                        21,
		                        "武器打造券",
		                        "随机的武器打造券",
		                        "随机的极品武器打造券", //装备提示
		                        "来源: 随机奖励", //来源
		                        "功能: 用于打造稀有武器", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// Starts the Warrior weapon scrolls, 11101 to 11106, one for each Warrior weapon from
		// 10002 to 10007. The level in each function text matches that weapon's required level.
		// The scroll's own level argument is 0, so using a scroll is not gated by level in this
		// record.
		data.Add ("11101",
		          new ldbDefine.ITEM_DES (11101, //id
		                        21,
		                        "武器打造卷",
		                        "受绳",
		                        "忠烈门筑匠大师傅教导的打造方法,简单实用", //装备提示
		                        "来源: BOSS掉落", //来源
		                        "功能: 打造10级绝剑武器", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The scroll for 获稻 (10003), with "打造20级绝剑武器" in its function text.
		data.Add ("11102",
		          new ldbDefine.ITEM_DES (11102, //id
		                        21,
		                        "武器打造卷",
		                        "获稻",
		                        "神剑棠溪为扬大道,将铸造获稻之法广布三界", //装备提示
		                        "来源: BOSS掉落", //来源
		                        "功能: 打造20级绝剑武器", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The scroll for 工布 (10004), at level 30 in the text.
		data.Add ("11103",
		          new ldbDefine.ITEM_DES (11103, //id
		                        21,
		                        "武器打造卷",
		                        "工布",
		                        "欧冶子藏于墙壁之中的打造之术", //装备提示
		                        "来源: BOSS掉落", //来源
		                        "功能: 打造30级绝剑武器", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The scroll for 霜切玉 (10005), at level 40 in the text.
		data.Add ("11104",
		          new ldbDefine.ITEM_DES (11104, //id
		                        21,
		                        "武器打造卷",
		                        "霜切玉",
		                        "诗仙将其打造之法悉心研究并留之于史策", //装备提示
		                        "来源: BOSS掉落", //来源
		                        "功能: 打造40级绝剑武器", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The scroll for 鬼母泣 (10006), at level 50 in the text.
		data.Add ("11105",
		          new ldbDefine.ITEM_DES (11105, //id
		                        21,
		                        "武器打造卷",
		                        "鬼母泣",
		                        "鬼母抵命一求打造精华,冥神怜其爱子,赐此法", //装备提示
		                        "来源: BOSS掉落", //来源
		                        "功能: 打造50级绝剑武器", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The scroll for 杀青 (10007), at level 60 in the text, which ends the Warrior scrolls.
		data.Add ("11106",
		          new ldbDefine.ITEM_DES (11106, //id
		                        21,
		                        "武器打造卷",
		                        "杀青",
		                        "同剑一并出现在三十三天的神秘打造契,阅后即焚", //装备提示
		                        "来源: BOSS掉落", //来源
		                        "功能: 打造60级绝剑武器", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// Starts the Hunter weapon scrolls, 11121 to 11126, matching weapons 10022 to 10027. Their
		// function texts use 翻云 where the Warrior scrolls say 绝剑.
		data.Add ("11121",
		          new ldbDefine.ITEM_DES (11121, //id
		                        21,
		                        "武器打造卷",
		                        "分水犀",
		                        "龙宫铸造师的得意之作,特意记下打造之法", //装备提示
		                        "来源: BOSS掉落", //来源
		                        "功能: 打造10级翻云武器", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The scroll for 三刃枝 (10023), at level 20.
		data.Add ("11122",
		          new ldbDefine.ITEM_DES (11122, //id
		                        21,
		                        "武器打造卷",
		                        "三刃枝",
		                        "上古武癖从书中辑佚所得的三刃枝铸造之法", //装备提示
		                        "来源: BOSS掉落", //来源
		                        "功能: 打造20级翻云武器", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The scroll for 执徐 (10024), at level 30.
		data.Add ("11123",
		          new ldbDefine.ITEM_DES (11123, //id
		                        21,
		                        "武器打造卷",
		                        "执徐",
		                        "龙王宽大不恃宝而骄,铸成执徐后将打造之法公开", //装备提示
		                        "来源: BOSS掉落", //来源
		                        "功能: 打造30级翻云武器", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The scroll for 障景 (10025), at level 40.
		data.Add ("11124",
		          new ldbDefine.ITEM_DES (11124, //id
		                        21,
		                        "武器打造卷",
		                        "障景",
		                        "三代醉心障景的由来,穷尽毕生考察其铸造工艺", //装备提示
		                        "来源: BOSS掉落", //来源
		                        "功能: 打造40级翻云武器", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The scroll for 碎霞 (10026), at level 50.
		data.Add ("11125",
		          new ldbDefine.ITEM_DES (11125, //id
		                        21,
		                        "武器打造卷",
		                        "碎霞",
		                        "不知为何从天界流出,本不应被各界所知", //装备提示
		                        "来源: BOSS掉落", //来源
		                        "功能: 打造50级翻云武器", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The scroll for 善涟 (10027), at level 60.
		data.Add ("11126",
		          new ldbDefine.ITEM_DES (11126, //id
		                        21,
		                        "武器打造卷",
		                        "善涟",
		                        "善涟村百姓记录下了蒙恬的打造之法,世代相传", //装备提示
		                        "来源: BOSS掉落", //来源
		                        "功能: 打造60级翻云武器", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// Starts the Assassin weapon scrolls, 11141 to 11146, matching weapons 10042 to 10047,
		// with 师容 in their function texts.
		data.Add ("11141",
		          new ldbDefine.ITEM_DES (11141, //id
		                        21,
		                        "武器打造卷",
		                        "诵白",
		                        "冥域流传出来的基础制作方法,为凡间所追求", //装备提示
		                        "来源: BOSS掉落", //来源
		                        "功能: 打造10级师容武器", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The scroll for 一陌纸 (10043), at level 20.
		data.Add ("11142",
		          new ldbDefine.ITEM_DES (11142, //id
		                        21,
		                        "武器打造卷",
		                        "一陌纸",
		                        "七月半最后一刻从鬼门关飘出的打造契", //装备提示
		                        "来源: BOSS掉落", //来源
		                        "功能: 打造20级师容武器", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The scroll for 亏羽 (10044), at level 30.
		data.Add ("11143",
		          new ldbDefine.ITEM_DES (11143, //id
		                        21,
		                        "武器打造卷",
		                        "亏羽",
		                        "凤凰一族少有的留有记载的打造契,阴气过重所弃", //装备提示
		                        "来源: BOSS掉落", //来源
		                        "功能: 打造30级师容武器", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The scroll for 骨碎补 (10045), at level 40.
		data.Add ("11144",
		          new ldbDefine.ITEM_DES (11144, //id
		                        21,
		                        "武器打造卷",
		                        "骨碎补",
		                        "冥司破解制作方法,为小鬼跑过奈何桥带入凡间", //装备提示
		                        "来源: BOSS掉落", //来源
		                        "功能: 打造40级师容武器", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The scroll for 梨花虎 (10046), at level 50.
		data.Add ("11145",
		          new ldbDefine.ITEM_DES (11145, //id
		                        21,
		                        "武器打造卷",
		                        "梨花虎",
		                        "冥域冥仙驯服的虎妖,此打造契即是两者主仆之约", //装备提示
		                        "来源: BOSS掉落", //来源
		                        "功能: 打造50级师容武器", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The scroll for 紫夺 (10047), at level 60.
		data.Add ("11146",
		          new ldbDefine.ITEM_DES (11146, //id
		                        21,
		                        "武器打造卷",
		                        "紫夺",
		                        "紫夺本是独一无二,却被神力超凡者复制实体", //装备提示
		                        "来源: BOSS掉落", //来源
		                        "功能: 打造60级师容武器", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// Starts the Magical weapon scrolls, 11161 to 11166, matching weapons 10062 to 10067, with
		// 玉火 in their function texts.
		data.Add ("11161",
		          new ldbDefine.ITEM_DES (11161, //id
		                        21,
		                        "武器打造卷",
		                        "古则",
		                        "佛门铸造师傅借传播古则的打造契来宣扬佛法", //装备提示
		                        "来源: BOSS掉落", //来源
		                        "功能: 打造10级玉火武器", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The scroll for 游蓝 (10063), at level 20.
		data.Add ("11162",
		          new ldbDefine.ITEM_DES (11162, //id
		                        21,
		                        "武器打造卷",
		                        "游蓝",
		                        "本身是幻化而来,阿修罗王想出了以物打造之法", //装备提示
		                        "来源: BOSS掉落", //来源
		                        "功能: 打造20级玉火武器", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The scroll for 麻三斤 (10064), at level 30.
		data.Add ("11163",
		          new ldbDefine.ITEM_DES (11163, //id
		                        21,
		                        "武器打造卷",
		                        "麻三斤",
		                        "写满禅诗的打造契,心有灵通之人才可使用", //装备提示
		                        "来源: BOSS掉落", //来源
		                        "功能: 打造30级玉火武器", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The scroll for 施无厌 (10065), at level 40.
		data.Add ("11164",
		          new ldbDefine.ITEM_DES (11164, //id
		                        21,
		                        "武器打造卷",
		                        "施无厌",
		                        "以传世之宝之一的资格被施无厌寺记录在案", //装备提示
		                        "来源: BOSS掉落", //来源
		                        "功能: 打造40级玉火武器", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The scroll for 炎点 (10066), at level 50.
		data.Add ("11165",
		          new ldbDefine.ITEM_DES (11165, //id
		                        21,
		                        "武器打造卷",
		                        "炎点",
		                        "至今为止涅槃者寥寥无几,不知哪位涅槃者创造", //装备提示
		                        "来源: BOSS掉落", //来源
		                        "功能: 打造50级玉火武器", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The scroll for 一光三尊 (10067), at level 60, which ends the weapon scrolls.
		data.Add ("11166",
		          new ldbDefine.ITEM_DES (11166, //id
		                        21,
		                        "武器打造卷",
		                        "一光三尊",
		                        "特殊材质做成的打造契,佛光照耀之处才能显现", //装备提示
		                        "来源: BOSS掉落", //来源
		                        "功能: 打造60级玉火武器", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );

		// A random armour-voucher placeholder that passes 21 as the second argument, the same as
		// the weapon scrolls. The armour scrolls that follow also pass 21, and their category
		// texts say which piece they make: 上衣, 帽子, 腰带, 鞋子 or 项链.
		data.Add ("9004",
		          new ldbDefine.ITEM_DES (9004, //id
		                        21,
		                        "防具打造券",
		                        "随机的打造券",
		                        "未知的防具打造券", //装备提示
		                        "来源: 随机奖励", //来源
		                        "功能: 用于打造防具", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// Starts the clothes scrolls, 11201 to 11206, matching clothes 10221 to 10226 by name.
		// Their function texts give only a level, 10 to 60, and the generic word 防具.
		data.Add ("11201",
		          new ldbDefine.ITEM_DES (11201, //id
		                        21,
		                        "上衣打造卷",
		                        "避寒暑",
		                        "详细画着裁剪步骤,为黎武城现衣铺所喜爱", //装备提示
		                        "来源: BOSS掉落", //来源
		                        "功能: 用于打造10级防具", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The scroll for 纹绮 (10222), at level 20.
		data.Add ("11202",
		          new ldbDefine.ITEM_DES (11202, //id
		                        21,
		                        "上衣打造卷",
		                        "纹绮",
		                        "设计图本身便是材料的一部分", //装备提示
		                        "来源: BOSS掉落", //来源
		                        "功能: 用于打造20级防具", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The scroll for 披空 (10223), at level 30.
		data.Add ("11203",
		          new ldbDefine.ITEM_DES (11203, //id
		                        21,
		                        "上衣打造卷",
		                        "披空",
		                        "织女可惜披空的陨落,记下设计步骤,散于三界", //装备提示
		                        "来源: BOSS掉落", //来源
		                        "功能: 用于打造30级防具", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The scroll for 霞沸 (10224), at level 40.
		data.Add ("11204",
		          new ldbDefine.ITEM_DES (11204, //id
		                        21,
		                        "上衣打造卷",
		                        "霞沸",
		                        "血迹斑斑的设计图,胆小者视之将惊恐失常", //装备提示
		                        "来源: BOSS掉落", //来源
		                        "功能: 用于打造40级防具", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The scroll for 浴铁 (10225), at level 50.
		data.Add ("11205",
		          new ldbDefine.ITEM_DES (11205, //id
		                        21,
		                        "上衣打造卷",
		                        "浴铁",
		                        "杀伐之神敬将士,把设计图给予史官让后世铭记", //装备提示
		                        "来源: BOSS掉落", //来源
		                        "功能: 用于打造50级防具", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The scroll for 水金 (10226), at level 60.
		data.Add ("11206",
		          new ldbDefine.ITEM_DES (11206, //id
		                        21,
		                        "上衣打造卷",
		                        "水金",
		                        "蚩尤手下大将恨蚩尤惨死,将水金的制作之法记下", //装备提示
		                        "来源: BOSS掉落", //来源
		                        "功能: 用于打造60级防具", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// Starts the hat scrolls, 11221 to 11226, matching hats 10201 to 10206. Note that this
		// block is numbered 1122x while the hats themselves are 1020x.
		data.Add ("11221",
		          new ldbDefine.ITEM_DES (11221, //id
		                        21,
		                        "帽子打造卷",
		                        "有常",
		                        "以方便大众为目的的设计图,易于快速制作", //装备提示
		                        "来源: BOSS掉落", //来源
		                        "功能: 用于打造10级防具", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The scroll for 必弹 (10202), at level 20.
		data.Add ("11222",
		          new ldbDefine.ITEM_DES (11222, //id
		                        21,
		                        "帽子打造卷",
		                        "必弹",
		                        "设计者图文并茂写满的设计图只有一半与制作有关", //装备提示
		                        "来源: BOSS掉落", //来源
		                        "功能: 用于打造20级防具", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The scroll for 蝉翅 (10203), at level 30.
		data.Add ("11223",
		          new ldbDefine.ITEM_DES (11223, //id
		                        21,
		                        "帽子打造卷",
		                        "蝉翅",
		                        "记录者可能还未完全开化,图迹如孩童涂鸦之作", //装备提示
		                        "来源: BOSS掉落", //来源
		                        "功能: 用于打造30级防具", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The scroll for 却敌 (10204), at level 40.
		data.Add ("11224",
		          new ldbDefine.ITEM_DES (11224, //id
		                        21,
		                        "帽子打造卷",
		                        "却敌",
		                        "上古谋士诸葛大人登天后设计入此图之中", //装备提示
		                        "来源: BOSS掉落", //来源
		                        "功能: 用于打造40级防具", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The scroll for 庆忌 (10205), at level 50.
		data.Add ("11225",
		          new ldbDefine.ITEM_DES (11225, //id
		                        21,
		                        "帽子打造卷",
		                        "庆忌",
		                        "庆忌魂镇八方,若是有英勇决如他之人赐予设计图", //装备提示
		                        "来源: BOSS掉落", //来源
		                        "功能: 用于打造50级防具", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The scroll for 不衷灾 (10206), at level 60.
		data.Add ("11226",
		          new ldbDefine.ITEM_DES (11226, //id
		                        21,
		                        "帽子打造卷",
		                        "不衷灾",
		                        "设计图不是认可之人便无法读取所记之图", //装备提示
		                        "来源: BOSS掉落", //来源
		                        "功能: 用于打造60级防具", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// Starts the belt scrolls, 11241 to 11246, matching belts 10241 to 10246.
		data.Add ("11241",
		          new ldbDefine.ITEM_DES (11241, //id
		                        21,
		                        "腰带打造卷",
		                        "尾缠",
		                        "寥寥几字的设计图,让人怀疑它的真实性", //装备提示
		                        "来源: BOSS掉落", //来源
		                        "功能: 用于打造10级防具", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The scroll for 钩落 (10242), at level 20.
		data.Add ("11242",
		          new ldbDefine.ITEM_DES (11242, //id
		                        21,
		                        "腰带打造卷",
		                        "钩落",
		                        "上古越国旧地挖掘出来的设计图,图画模糊", //装备提示
		                        "来源: BOSS掉落", //来源
		                        "功能: 用于打造20级防具", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The scroll for 若虚 (10243), at level 30.
		data.Add ("11243",
		          new ldbDefine.ITEM_DES (11243, //id
		                        21,
		                        "腰带打造卷",
		                        "若虚",
		                        "记录着奇怪古体诗的设计图", //装备提示
		                        "来源: BOSS掉落", //来源
		                        "功能: 用于打造30级防具", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The scroll for 择端 (10244), at level 40.
		data.Add ("11244",
		          new ldbDefine.ITEM_DES (11244, //id
		                        21,
		                        "腰带打造卷",
		                        "择端",
		                        "罕见的描绘阴间美景的画卷,将设计图藏于画中", //装备提示
		                        "来源: BOSS掉落", //来源
		                        "功能: 用于打造40级防具", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The scroll for 割湖 (10245), at level 50.
		data.Add ("11245",
		          new ldbDefine.ITEM_DES (11245, //id
		                        21,
		                        "腰带打造卷",
		                        "割湖",
		                        "应龙感念女魃情意,亲手绘制割湖的设计图", //装备提示
		                        "来源: BOSS掉落", //来源
		                        "功能: 用于打造50级防具", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The scroll for 束魔 (10246), at level 60.
		data.Add ("11246",
		          new ldbDefine.ITEM_DES (11246, //id
		                        21,
		                        "腰带打造卷",
		                        "束魔",
		                        "为防止大黑天挣脱封印,神秘者绘制设计图", //装备提示
		                        "来源: BOSS掉落", //来源
		                        "功能: 用于打造60级防具", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );

		// Starts the shoe scrolls, 11261 to 11266, matching shoes 10261 to 10266.
		data.Add ("11261",
		          new ldbDefine.ITEM_DES (11261, //id
		                        21,
		                        "鞋子打造卷",
		                        "杂采",
		                        "通俗易懂的设计图,制作师傅一看便懂", //装备提示
		                        "来源: BOSS掉落", //来源
		                        "功能: 用于打造10级防具", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The scroll for 上穷 (10262), at level 20.
		data.Add ("11262",
		          new ldbDefine.ITEM_DES (11262, //id
		                        21,
		                        "鞋子打造卷",
		                        "上穷",
		                        "行者霞客晚年撰写一生游历心得,绘入书中", //装备提示
		                        "来源: BOSS掉落", //来源
		                        "功能: 用于打造20级防具", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The scroll for 渐无书 (10263), at level 30.
		data.Add ("11263",
		          new ldbDefine.ITEM_DES (11263, //id
		                        21,
		                        "鞋子打造卷",
		                        "渐无书",
		                        "染有泪迹的设计图,设计者将挂念融入此图中", //装备提示
		                        "来源: BOSS掉落", //来源
		                        "功能: 用于打造30级防具", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The scroll for 行雪 (10264), at level 40.
		data.Add ("11264",
		          new ldbDefine.ITEM_DES (11264, //id
		                        21,
		                        "鞋子打造卷",
		                        "行雪",
		                        "正面雪白的设计图,只有在大雪那夜才会显现内容", //装备提示
		                        "来源: BOSS掉落", //来源
		                        "功能: 用于打造40级防具", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The scroll for 降坤 (10265), at level 50.
		data.Add ("11265",
		          new ldbDefine.ITEM_DES (11265, //id
		                        21,
		                        "鞋子打造卷",
		                        "降坤",
		                        "万年前已经被销毁的设计图,却又现世并崭新如初", //装备提示
		                        "来源: BOSS掉落", //来源
		                        "功能: 用于打造50级防具", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The scroll for 冽乾 (10266), at level 60.
		data.Add ("11266",
		          new ldbDefine.ITEM_DES (11266, //id
		                        21,
		                        "鞋子打造卷",
		                        "冽乾",
		                        "不应该存在的设计图,墨迹未干", //装备提示
		                        "来源: BOSS掉落", //来源
		                        "功能: 用于打造60级防具", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// Starts the necklace scrolls, 11281 to 11286. Their function texts state 25 for the first
		// three and 55 for the last three, the same split as the necklace entries.
		data.Add ("11281",
		          new ldbDefine.ITEM_DES (11281, //id
		                        21,
		                        "项链打造卷",
		                        "决疑",
		                        "小巧精致的设计图,便于携带", //装备提示
		                        "来源: BOSS掉落", //来源
		                        "功能: 用于打造25级防具", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The scroll for 陆离 (10282), at level 25.
		data.Add ("11282",
		          new ldbDefine.ITEM_DES (11282, //id
		                        21,
		                        "项链打造卷",
		                        "陆离",
		                        "必须小心绝对不能让血浸染设计图,否则其将毁灭", //装备提示
		                        "来源: BOSS掉落", //来源
		                        "功能: 用于打造25级防具", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The scroll for 弦惊 (10283), at level 25.
		data.Add ("11283",
		          new ldbDefine.ITEM_DES (11283, //id
		                        21,
		                        "项链打造卷",
		                        "弦惊",
		                        "自身会发出清脆铃声的设计图", //装备提示
		                        "来源: BOSS掉落", //来源
		                        "功能: 用于打造25级防具", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The scroll for 奔戎 (10284), the first at level 55.
		data.Add ("11284",
		          new ldbDefine.ITEM_DES (11284, //id
		                        21,
		                        "项链打造卷",
		                        "奔戎",
		                        "纸边锋利的图纸上有撕碎过的痕迹", //装备提示
		                        "来源: BOSS掉落", //来源
		                        "功能: 用于打造55级防具", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The scroll for 桂焚 (10285), at level 55.
		data.Add ("11285",
		          new ldbDefine.ITEM_DES (11285, //id
		                        21,
		                        "项链打造卷",
		                        "桂焚",
		                        "绿桂感伤自己与飞蛾的遭遇,苦思多年设计此图", //装备提示
		                        "来源: BOSS掉落", //来源
		                        "功能: 用于打造55级防具", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The scroll for 清让 (10286), at level 55, which ends the forging scrolls.
		data.Add ("11286",
		          new ldbDefine.ITEM_DES (11286, //id
		                        21,
		                        "项链打造卷",
		                        "清让",
		                        "满氏好吃不劳,某日福至心灵,记下设计图", //装备提示
		                        "来源: BOSS掉落", //来源
		                        "功能: 用于打造55级防具", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );

		// A random treasure-map placeholder that passes 22 as the second argument, as do the six
		// named maps that follow.
		data.Add ("9005",
		          new ldbDefine.ITEM_DES (9005, //id
		                        22,
		                        "宝图",
		                        "随机藏宝图",
		                        "随机获得的藏宝图", //装备提示
		                        "来源: 随机奖励", //来源
		                        "功能: 用于关卡挖宝", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// Starts six treasure maps, one for each material region, in the same order as the
		// material groups. The tooltip is built from three parts: for this entry it comes out as
		// "标注了在[60ff00]边春滩[-]中神秘藏宝点的地图", so only the region name is coloured. All six maps share
		// the name 藏宝图, so the id is what tells them apart.
		data.Add ("11301",
		          new ldbDefine.ITEM_DES (11301, //id
		                        22,
		                        "宝图",
		                        "藏宝图",
		                        "标注了在"+green("边春滩")+"中神秘藏宝点的地图", //装备提示
		                        "来源: 关卡掉落", //来源
		                        "功能: 用于关卡挖宝", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The map for 仑者之林. Its tooltip is built the same way as 11301's, with only the region
		// name changed.
		data.Add ("11302",
		          new ldbDefine.ITEM_DES (11302, //id
		                        22,
		                        "宝图",
		                        "藏宝图",
		                        "标注了在"+green("仑者之林")+"中神秘藏宝点的地图", //装备提示
		                        "来源: 关卡掉落", //来源
		                        "功能: 用于关卡挖宝", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The map for 浮玉之木.
		data.Add ("11303",
		          new ldbDefine.ITEM_DES (11303, //id
		                        22,
		                        "宝图",
		                        "藏宝图",
		                        "标注了在"+green("浮玉之木")+"中神秘藏宝点的地图", //装备提示
		                        "来源: 关卡掉落", //来源
		                        "功能: 用于关卡挖宝", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The map for 羽碑.
		data.Add ("11304",
		          new ldbDefine.ITEM_DES (11304, //id
		                        22,
		                        "宝图",
		                        "藏宝图",
		                        "标注了在"+green("羽碑")+"中神秘藏宝点的地图", //装备提示
		                        "来源: 关卡掉落", //来源
		                        "功能: 用于关卡挖宝", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The map for 毅国.
		data.Add ("11305",
		          new ldbDefine.ITEM_DES (11305, //id
		                        22,
		                        "宝图",
		                        "藏宝图",
		                        "标注了在"+green("毅国")+"中神秘藏宝点的地图", //装备提示
		                        "来源: 关卡掉落", //来源
		                        "功能: 用于关卡挖宝", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The map for 守郊, the last region and the last map.
		data.Add ("11306",
		          new ldbDefine.ITEM_DES (11306, //id
		                        22,
		                        "宝图",
		                        "藏宝图",
		                        "标注了在"+green("守郊")+"中神秘藏宝点的地图", //装备提示
		                        "来源: 关卡掉落", //来源
		                        "功能: 用于关卡挖宝", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );

		// A random weapon-enhancement placeholder that passes 23 as the second argument, as do the
		// seven named scrolls that follow.
		data.Add ("9006",
		          new ldbDefine.ITEM_DES (9006, //id
		                        23,
		                        "武器强化券",
		                        "未知的强化券",
		                        "能增强人物的技能效果", //装备提示
		                        "来源: 随机奖励", //来源
		                        "功能: 用于武器强化", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );

		// Starts seven weapon-enhancement scrolls, 11351 to 11357. Each tooltip colours a list of
		// four skill names as a single green span. Here the list is "跪剑弹锋,掌灵劈,微咫尺,拂花玉", and its
		// ASCII commas fall inside the span, so they show up in green as well.
		data.Add ("11351",
		          new ldbDefine.ITEM_DES (11351, //id
		                        23,
		                        "武器强化卷",
		                        "《修兵·人》",
		                        "能增强"+green("跪剑弹锋,掌灵劈,微咫尺,拂花玉")+"技能效果", //装备提示
		                        "来源: 分解极品武器", //来源
		                        "功能: 用于武器强化", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// Enhancement scroll 《修兵·兵》, covering four skill names in one green span.
		data.Add ("11352",
		          new ldbDefine.ITEM_DES (11352, //id
		                        23,
		                        "武器强化卷",
		                        "《修兵·兵》",
		                        "能增强"+green("寒无席,碧散江天,思泊,抖焰")+"技能效果", //装备提示
		                        "来源: 分解极品武器", //来源
		                        "功能: 用于武器强化", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// Enhancement scroll 《修兵·火》.
		data.Add ("11353",
		          new ldbDefine.ITEM_DES (11353, //id
		                        23,
		                        "武器强化卷",
		                        "《修兵·火》",
		                        "能增强"+green("苦手,腾那,回溯留痕,芽萌普渡")+"技能效果", //装备提示
		                        "来源: 分解极品武器", //来源
		                        "功能: 用于武器强化", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// Enhancement scroll 《修兵·水》.
		data.Add ("11354",
		          new ldbDefine.ITEM_DES (11354, //id
		                        23,
		                        "武器强化卷",
		                        "《修兵·水》",
		                        "能增强"+green("气横风尘,辰勾御龙,不意之隙,伤不寻")+"技能效果", //装备提示
		                        "来源: 分解极品武器", //来源
		                        "功能: 用于武器强化", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// Enhancement scroll 《修兵·辞》.
		data.Add ("11355",
		          new ldbDefine.ITEM_DES (11355, //id
		                        23,
		                        "武器强化卷",
		                        "《修兵·辞》",
		                        "能增强"+green("临风援,忍不怜,惜定,盘素月")+"技能效果", //装备提示
		                        "来源: 分解极品武器", //来源
		                        "功能: 用于武器强化", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// Enhancement scroll 《修兵·巧》.
		data.Add ("11356",
		          new ldbDefine.ITEM_DES (11356, //id
		                        23,
		                        "武器强化卷",
		                        "《修兵·巧》",
		                        "能增强"+green("战经转,钝磨,牵丝引,柳染")+"技能效果", //装备提示
		                        "来源: 分解极品武器", //来源
		                        "功能: 用于武器强化", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// Enhancement scroll 《修兵·正》, the last of the seven. The source text of all seven is "来源:
		// 分解极品武器".
		data.Add ("11357",
		          new ldbDefine.ITEM_DES (11357, //id
		                        23,
		                        "武器强化卷",
		                        "《修兵·正》",
		                        "能增强"+green("来川,务止,踏燕,响山")+"技能效果", //装备提示
		                        "来源: 分解极品武器", //来源
		                        "功能: 用于武器强化", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );

		// Starts the pet consumables, which pass 24 as the second argument. The three 强筋丸 sizes
		// pass 200, 600 and 2000 in the int just before the job, the largest nonzero values in
		// that slot in this table.
		data.Add ("11401",
		          new ldbDefine.ITEM_DES (11401, //id
		                        24,
		                        "消耗品",
		                        "强筋丸(小)",
		                        "给宠物补给少量经验", //装备提示
		                        "来源: 关卡掉落", //来源
		                        "功能: 增加宠物经验", //效果描述
		                        200,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// 强筋丸(中), which passes 600 in that slot.
		data.Add ("11402",
		          new ldbDefine.ITEM_DES (11402, //id
		                        24,
		                        "消耗品",
		                        "强筋丸(中)",
		                        "给宠物补给大量经验", //装备提示
		                        "来源: 关卡掉落", //来源
		                        "功能: 增加宠物经验", //效果描述
		                        600,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// 强筋丸(大), which passes 2000.
		data.Add ("11403",
		          new ldbDefine.ITEM_DES (11403, //id
		                        24,
		                        "消耗品",
		                        "强筋丸(大)",
		                        "给宠物补给惊人的经验", //装备提示
		                        "来源: 关卡掉落", //来源
		                        "功能: 增加宠物经验", //效果描述
		                        2000,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// 资质药. It passes 0 in that slot, like the remaining pet consumables.
		data.Add ("11404",
		          new ldbDefine.ITEM_DES (11404, //id
		                        24,
		                        "消耗品",
		                        "资质药",
		                        "给宠物增加资质", //装备提示
		                        "来源: 特殊奖励", //来源
		                        "功能: 增加宠物资质", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// 洗炼药, with source "来源: 地图BOSS掉落".
		data.Add ("11405",
		          new ldbDefine.ITEM_DES (11405, //id
		                        24,
		                        "消耗品",
		                        "洗炼药",
		                        "此药水可让宠物重获一次新生机会", //装备提示
		                        "来源: 地图BOSS掉落", //来源
		                        "功能: 用于宠物洗炼", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// 壮骨丹, the last pet consumable.
		data.Add ("11406",
		          new ldbDefine.ITEM_DES (11406, //id
		                        24,
		                        "消耗品",
		                        "壮骨丹",
		                        "无名兽爪画押的神秘药丹", //装备提示
		                        "来源: 地图BOSS掉落", //来源
		                        "功能: 强化宠物", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );

		// Starts the battle potions, 11451 to 11462, which pass 25 as the second argument and 战斗药
		// as the category. Several come in single-target and whole-team pairs, such as 解毒剂 at
		// 11459 and 解毒剂(全体) at 11460.
		data.Add ("11451",
		          new ldbDefine.ITEM_DES (11451, //id
		                        25,
		                        "战斗药",
		                        "生命水(小)",
		                        "可在战斗中恢复少量生命值", //装备提示
		                        "来源: 关卡掉落", //来源
		                        "功能: 恢复少量生命", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The middle size of 生命水.
		data.Add ("11452",
		          new ldbDefine.ITEM_DES (11452, //id
		                        25,
		                        "战斗药",
		                        "生命水(中)",
		                        "可在战斗中恢复部分生命值", //装备提示
		                        "来源: 关卡掉落", //来源
		                        "功能: 恢复部分生命", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The large size of 生命水.
		data.Add ("11453",
		          new ldbDefine.ITEM_DES (11453, //id
		                        25,
		                        "战斗药",
		                        "生命水(大)",
		                        "可在战斗中恢复大量生命值", //装备提示
		                        "来源: 关卡掉落", //来源
		                        "功能: 恢复大量生命", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The whole-team 生命水, completing the four 生命水 entries.
		data.Add ("11454",
		          new ldbDefine.ITEM_DES (11454, //id
		                        25,
		                        "战斗药",
		                        "生命水(全体)",
		                        "可在战斗中给全体队友增加生命值", //装备提示
		                        "来源: 关卡掉落", //来源
		                        "功能: 恢复全体生命", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// 玄叶草(小). Its tooltip and function text both say 2个玄叶, and the large size says 4. Those
		// numbers exist only in the text.
		data.Add ("11455",
		          new ldbDefine.ITEM_DES (11455, //id
		                        25,
		                        "战斗药",
		                        "玄叶草(小)",
		                        "战斗中使用它可以增加2个玄叶", //装备提示
		                        "来源: 关卡掉落", //来源
		                        "功能: 补充2个玄叶", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// 玄叶草(大), which says 4个玄叶 in both texts.
		data.Add ("11456",
		          new ldbDefine.ITEM_DES (11456, //id
		                        25,
		                        "战斗药",
		                        "玄叶草(大)",
		                        "战斗中使用它可以增加4个玄叶", //装备提示
		                        "来源: 关卡掉落", //来源
		                        "功能: 补充4个玄叶", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// 雪莲花, whose function text is "复活队友".
		data.Add ("11457",
		          new ldbDefine.ITEM_DES (11457, //id
		                        25,
		                        "战斗药",
		                        "雪莲花",
		                        "在战斗中它可以起到让队友起死回生的功效", //装备提示
		                        "来源: 关卡掉落", //来源
		                        "功能: 复活队友", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// 紫色药水, whose function text is "解除封印".
		data.Add ("11458",
		          new ldbDefine.ITEM_DES (11458, //id
		                        25,
		                        "战斗药",
		                        "紫色药水",
		                        "战斗中它可以解除各种封印状态", //装备提示
		                        "来源: 关卡掉落", //来源
		                        "功能: 解除封印", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// 解毒剂, the single-target cure, paired with 11460.
		data.Add ("11459",
		          new ldbDefine.ITEM_DES (11459, //id
		                        25,
		                        "战斗药",
		                        "解毒剂",
		                        "战斗中使用它可以解除中毒状态", //装备提示
		                        "来源: 关卡掉落", //来源
		                        "功能: 解除单体中毒", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// 解毒剂(全体), the whole-team version of 11459.
		data.Add ("11460",
		          new ldbDefine.ITEM_DES (11460, //id
		                        25,
		                        "战斗药",
		                        "解毒剂(全体)",
		                        "战斗中使用它可以解除所有队员的中毒状态", //装备提示
		                        "来源: 关卡掉落", //来源
		                        "功能: 解除全体中毒", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// 小水桶, the single-target cure for burning.
		data.Add ("11461",
		          new ldbDefine.ITEM_DES (11461, //id
		                        25,
		                        "战斗药",
		                        "小水桶",
		                        "战斗中使用它可以解除燃烧状态", //装备提示
		                        "来源: 关卡掉落", //来源
		                        "功能: 解除单体燃烧", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// 大水桶, the whole-team version of 11461, which ends the battle potions.
		data.Add ("11462",
		          new ldbDefine.ITEM_DES (11462, //id
		                        25,
		                        "战斗药",
		                        "大水桶",
		                        "战斗中使用它可以解除所有队员的燃烧状态", //装备提示
		                        "来源: 关卡掉落", //来源
		                        "功能: 解除全体燃烧", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );


		// A random formation-book placeholder that passes 26 as the second argument and 阵法书 as the
		// category.
		data.Add ("9007",
		          new ldbDefine.ITEM_DES (9007, //id
		                        26,
		                        "阵法书",
		                        "未知的阵法书",
		                        "随机获得的阵法书", //装备提示
		                        "来源: 随机奖励", //来源
		                        "功能: 提升阵法等级", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );

		// Starts five formation books, 11081 to 11085, each colouring its own formation name with
		// a different helper: purple for 曜震阵, blue, green, red and yellow. These are added here
		// even though their ids are lower than entries added earlier, which is fine because only
		// the keys have to be distinct.
		data.Add ("11081",
		          new ldbDefine.ITEM_DES (11081, //id
		                        20,
		                        "阵法书",
		                        "《曜震阵》",
		                        "上古谋士孙膑手书阵法,读之可获得"+purple("曜震阵")+"经验。", //装备提示
		                        "来源: 试炼BOSS掉落", //来源
		                        "功能: 提升阵法等级", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );

		// The formation book for 云下阵, coloured with blue. The resulting tooltip contains
		// "[77ccf8]云下阵[-]".
		data.Add ("11082",
		          new ldbDefine.ITEM_DES (11082, //id
		                        20,
		                        "阵法书",
		                        "《云下阵》",
		                        "上古谋士孙膑手书阵法,读之可获得"+blue("云下阵")+"经验。", //装备提示
		                        "来源: 试炼BOSS掉落", //来源
		                        "功能: 提升阵法等级", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );

		// The formation book for 翠围阵, coloured with green.
		data.Add ("11083",
		          new ldbDefine.ITEM_DES (11083, //id
		                        20,
		                        "阵法书",
		                        "《翠围阵》",
		                        "上古谋士孙膑手书阵法,读之可获得"+green("翠围阵")+"经验。", //装备提示
		                        "来源: 试炼BOSS掉落", //来源
		                        "功能: 提升阵法等级", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );

		// The formation book for 士血阵, coloured with red.
		data.Add ("11084",
		          new ldbDefine.ITEM_DES (11084, //id
		                        20,
		                        "阵法书",
		                        "《士血阵》",
		                        "上古谋士孙膑手书阵法,读之可获得"+red("士血阵")+"经验。", //装备提示
		                        "来源: 试炼BOSS掉落", //来源
		                        "功能: 提升阵法等级", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );

		// The formation book for 地载阵, coloured with yellow. It is the last of the five.
		data.Add ("11085",
		          new ldbDefine.ITEM_DES (11085, //id
		                        20,
		                        "阵法书",
		                        "《地载阵》",
		                        "上古谋士孙膑手书阵法,读之可获得"+yellow("地载阵")+"经验。", //装备提示
		                        "来源: 试炼BOSS掉落", //来源
		                        "功能: 提升阵法等级", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );

		// Starts three stamina potions, 11657 to 11659. Their tooltips give 6, 12 and 20 points of
		// stamina, numbers that appear only in the text.
		data.Add ("11657",
		          new ldbDefine.ITEM_DES (11657, //id
		                        26,
		                        "消耗品",
		                        "体力药水(小)",
		                        "使用以后可以增加6点体力", //装备提示
		                        "来源: 关卡掉落", //来源
		                        "功能: 补充体力", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The middle stamina potion, which says 12点体力.
		data.Add ("11658",
		          new ldbDefine.ITEM_DES (11658, //id
		                        26,
		                        "消耗品",
		                        "体力药水(中)",
		                        "使用以后可以增加12点体力", //装备提示
		                        "来源: 关卡掉落", //来源
		                        "功能: 补充体力", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The large stamina potion, which says 20点体力.
		data.Add ("11659",
		          new ldbDefine.ITEM_DES (11659, //id
		                        26,
		                        "消耗品",
		                        "体力药水(大)",
		                        "使用以后可以增加20点体力", //装备提示
		                        "来源: 关卡掉落", //来源
		                        "功能: 补充体力", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// A random attribute-potion placeholder. The six fixed attribute potions 11071 to 11076
		// follow, each adding one point to a single attribute according to its text.
		data.Add ("9008",
		          new ldbDefine.ITEM_DES (9008, //id
		                        20,
		                        "消耗品",
		                        "随机属性药",
		                        "随机获得的人物属性药", //装备提示
		                        "来源: 特殊奖励", //来源
		                        "功能: 属性强化", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The first of six attribute potions, for 体质. The attribute name appears in the item name,
		// the tooltip and the function text, as three separate literals.
		data.Add ("11071",
		          new ldbDefine.ITEM_DES (11071, //id
		                        20,
		                        "消耗品",
		                        "体质药水",
		                        "使用以后可以增加1点体质", //装备提示
		                        "来源: 特殊奖励", //来源
		                        "功能: 强化体质", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The attribute potion for 灵力.
		data.Add ("11072",
		          new ldbDefine.ITEM_DES (11072, //id
		                        20,
		                        "消耗品",
		                        "灵力药水",
		                        "使用以后可以增加1点灵力", //装备提示
		                        "来源: 特殊奖励", //来源
		                        "功能: 强化灵力", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The attribute potion for 力量.
		data.Add ("11073",
		          new ldbDefine.ITEM_DES (11073, //id
		                        20,
		                        "消耗品",
		                        "力量药水",
		                        "使用以后可以增加1点力量", //装备提示
		                        "来源: 特殊奖励", //来源
		                        "功能: 强化力量", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The attribute potion for 敏捷.
		data.Add ("11074",
		          new ldbDefine.ITEM_DES (11074, //id
		                        20,
		                        "消耗品",
		                        "敏捷药水",
		                        "使用以后可以增加1点敏捷", //装备提示
		                        "来源: 特殊奖励", //来源
		                        "功能: 强化敏捷", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The attribute potion for 技艺.
		data.Add ("11075",
		          new ldbDefine.ITEM_DES (11075, //id
		                        20,
		                        "消耗品",
		                        "技艺药水",
		                        "使用以后可以增加1点技艺", //装备提示
		                        "来源: 特殊奖励", //来源
		                        "功能: 强化技艺", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The attribute potion for 幸运, the last of the six.
		data.Add ("11076",
		          new ldbDefine.ITEM_DES (11076, //id
		                        20,
		                        "消耗品",
		                        "幸运药水",
		                        "使用以后可以增加1点幸运", //装备提示
		                        "来源: 特殊奖励", //来源
		                        "功能: 强化幸运", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The month-card gift box, whose source is "来源: 月卡奖励". Six gift boxes for level 10 to
		// level 60 equipment follow it in id order.
		data.Add ("11660",
		          new ldbDefine.ITEM_DES (11660, //id
		                        26,
		                        "消耗品",
		                        "月卡礼盒",
		                        "拆开获得月卡礼包", //装备提示
		                        "来源: 月卡奖励", //来源
		                        "功能: 拆开获得月卡礼包", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The level-10 equipment gift box. The level appears only in the name and tooltip; the
		// required-level argument stays 0.
		data.Add ("11661",
		          new ldbDefine.ITEM_DES (11661, //id
		                        26,
		                        "消耗品",
		                        "10级装备礼盒",
		                        "10级装备礼包一套", //装备提示
		                        "来源: VIP奖励", //来源
		                        "功能: 获得装备礼包", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The level-20 equipment gift box.
		data.Add ("11662",
		          new ldbDefine.ITEM_DES (11662, //id
		                        26,
		                        "消耗品",
		                        "20级装备礼盒",
		                        "20级装备礼包一套", //装备提示
		                        "来源: VIP奖励", //来源
		                        "功能: 获得装备礼包", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The level-30 equipment gift box.
		data.Add ("11663",
		          new ldbDefine.ITEM_DES (11663, //id
		                        26,
		                        "消耗品",
		                        "30级装备礼盒",
		                        "30级装备礼包一套", //装备提示
		                        "来源: VIP奖励", //来源
		                        "功能: 获得装备礼包", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The level-40 equipment gift box.
		data.Add ("11664",
		          new ldbDefine.ITEM_DES (11664, //id
		                        26,
		                        "消耗品",
		                        "40级装备礼盒",
		                        "40级装备礼包一套", //装备提示
		                        "来源: VIP奖励", //来源
		                        "功能: 获得装备礼包", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The level-50 equipment gift box.
		data.Add ("11665",
		          new ldbDefine.ITEM_DES (11665, //id
		                        26,
		                        "消耗品",
		                        "50级装备礼盒",
		                        "50级装备礼包一套", //装备提示
		                        "来源: VIP奖励", //来源
		                        "功能: 获得装备礼包", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The level-60 equipment gift box, the last of the six.
		data.Add ("11666",
		          new ldbDefine.ITEM_DES (11666, //id
		                        26,
		                        "消耗品",
		                        "60级装备礼盒",
		                        "60级装备礼包一套", //装备提示
		                        "来源: VIP奖励", //来源
		                        "功能: 获得装备礼包", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// Starts the random pet-book placeholders, which pass 27 as the second argument. 9009 is
		// general, while 9013 and 9014 are the active and passive variants; ids 9010 to 9012 are
		// used by the egg, spirit and dice placeholders elsewhere in this method.
		data.Add ("9009",
		          new ldbDefine.ITEM_DES (9009, //id
		                        27,
		                        "宠物书",
		                        "宠物技能书",
		                        "随机获得宠物技能书", //装备提示
		                        "来源: 随机奖励", //来源
		                        "功能: 习得宠物技能", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The active-skill pet-book placeholder.
		data.Add ("9013",
		          new ldbDefine.ITEM_DES (9013, //id
		                        27,
		                        "宠物书",
		                        "宠物主动技能书",
		                        "随机获得宠物主动技能书", //装备提示
		                        "来源: 随机奖励", //来源
		                        "功能: 习得宠物技能", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The passive-skill pet-book placeholder.
		data.Add ("9014",
		          new ldbDefine.ITEM_DES (9014, //id
		                        27,
		                        "宠物书",
		                        "宠物被动技能书",
		                        "随机获得宠物被动技能书", //装备提示
		                        "来源: 随机奖励", //来源
		                        "功能: 习得宠物技能", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );

		// Starts the pet skill books. Each tooltip is built from five parts. For this entry it
		// becomes "此本为[ff9494]主动[-]技能,适合于[ff9494]凶猛[-]性格的宠物。", where the first coloured word gives
		// active or passive and the second gives the personality. Active books use red for 主动; the
		// fierce active run is 11501 to 11505.
		data.Add ("11501",
		          new ldbDefine.ITEM_DES (11501, //id
		                        27,
		                        "宠物书",
		                        "《奥论·破防》",
		                        "此本为"+red("主动")+"技能,适合于"+red("凶猛")+"性格的宠物。", //装备提示
		                        "来源: 挖宝获得", //来源
		                        "功能: 习得宠物技能", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// An active book for the 凶猛 personality. Both coloured words are red, so the two spans
		// look the same on screen.
		data.Add ("11502",
		          new ldbDefine.ITEM_DES (11502, //id
		                        27,
		                        "宠物书",
		                        "《奥论·斩决》",
		                        "此本为"+red("主动")+"技能,适合于"+red("凶猛")+"性格的宠物。", //装备提示
		                        "来源: 挖宝获得", //来源
		                        "功能: 习得宠物技能", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// An active book for the 凶猛 personality.
		data.Add ("11503",
		          new ldbDefine.ITEM_DES (11503, //id
		                        27,
		                        "宠物书",
		                        "《奥论·成仁》",
		                        "此本为"+red("主动")+"技能,适合于"+red("凶猛")+"性格的宠物。", //装备提示
		                        "来源: 挖宝获得", //来源
		                        "功能: 习得宠物技能", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// An active book for the 凶猛 personality.
		data.Add ("11504",
		          new ldbDefine.ITEM_DES (11504, //id
		                        27,
		                        "宠物书",
		                        "《奥论·抉择》",
		                        "此本为"+red("主动")+"技能,适合于"+red("凶猛")+"性格的宠物。", //装备提示
		                        "来源: 挖宝获得", //来源
		                        "功能: 习得宠物技能", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The last fierce active book; the next block starts at 11511.
		data.Add ("11505",
		          new ldbDefine.ITEM_DES (11505, //id
		                        27,
		                        "宠物书",
		                        "《奥论·穿石》",
		                        "此本为"+red("主动")+"技能,适合于"+red("凶猛")+"性格的宠物。", //装备提示
		                        "来源: 挖宝获得", //来源
		                        "功能: 习得宠物技能", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );

		// Starts the active books for the 智慧 personality, 11511 to 11518. These mix red for 主动
		// with blue for 智慧 in the same tooltip.
		data.Add ("11511",
		          new ldbDefine.ITEM_DES (11511, //id
		                        27,
		                        "宠物书",
		                        "《奥论·流火》",
		                        "此本为"+red("主动")+"技能,适合于"+blue("智慧")+"性格的宠物。", //装备提示
		                        "来源: 挖宝获得", //来源
		                        "功能: 习得宠物技能", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// An active book for the 智慧 personality.
		data.Add ("11512",
		          new ldbDefine.ITEM_DES (11512, //id
		                        27,
		                        "宠物书",
		                        "《奥论·霜浸》",
		                        "此本为"+red("主动")+"技能,适合于"+blue("智慧")+"性格的宠物。", //装备提示
		                        "来源: 挖宝获得", //来源
		                        "功能: 习得宠物技能", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// An active book for the 智慧 personality.
		data.Add ("11513",
		          new ldbDefine.ITEM_DES (11513, //id
		                        27,
		                        "宠物书",
		                        "《奥论·壁缺》",
		                        "此本为"+red("主动")+"技能,适合于"+blue("智慧")+"性格的宠物。", //装备提示
		                        "来源: 挖宝获得", //来源
		                        "功能: 习得宠物技能", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// An active book for the 智慧 personality.
		data.Add ("11514",
		          new ldbDefine.ITEM_DES (11514, //id
		                        27,
		                        "宠物书",
		                        "《奥论·骇电》",
		                        "此本为"+red("主动")+"技能,适合于"+blue("智慧")+"性格的宠物。", //装备提示
		                        "来源: 挖宝获得", //来源
		                        "功能: 习得宠物技能", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// An active book for the 智慧 personality.
		data.Add ("11515",
		          new ldbDefine.ITEM_DES (11515, //id
		                        27,
		                        "宠物书",
		                        "《奥论·焚林》",
		                        "此本为"+red("主动")+"技能,适合于"+blue("智慧")+"性格的宠物。", //装备提示
		                        "来源: 挖宝获得", //来源
		                        "功能: 习得宠物技能", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// An active book for the 智慧 personality.
		data.Add ("11516",
		          new ldbDefine.ITEM_DES (11516, //id
		                        27,
		                        "宠物书",
		                        "《奥论·冰犯》",
		                        "此本为"+red("主动")+"技能,适合于"+blue("智慧")+"性格的宠物。", //装备提示
		                        "来源: 挖宝获得", //来源
		                        "功能: 习得宠物技能", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// An active book for the 智慧 personality.
		data.Add ("11517",
		          new ldbDefine.ITEM_DES (11517, //id
		                        27,
		                        "宠物书",
		                        "《奥论·垣残》",
		                        "此本为"+red("主动")+"技能,适合于"+blue("智慧")+"性格的宠物。", //装备提示
		                        "来源: 挖宝获得", //来源
		                        "功能: 习得宠物技能", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The last of the eight wise active books.
		data.Add ("11518",
		          new ldbDefine.ITEM_DES (11518, //id
		                        27,
		                        "宠物书",
		                        "《奥论·移雷》",
		                        "此本为"+red("主动")+"技能,适合于"+blue("智慧")+"性格的宠物。", //装备提示
		                        "来源: 挖宝获得", //来源
		                        "功能: 习得宠物技能", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );

		// Starts the active books for the 稳重 personality, 11521 to 11527, with red 主动 and yellow
		// 稳重.
		data.Add ("11521",
		          new ldbDefine.ITEM_DES (11521, //id
		                        27,
		                        "宠物书",
		                        "《奥论·取义》",
		                        "此本为"+red("主动")+"技能,适合于"+yellow("稳重")+"性格的宠物。", //装备提示
		                        "来源: 挖宝获得", //来源
		                        "功能: 习得宠物技能", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// An active book for the 稳重 personality.
		data.Add ("11522",
		          new ldbDefine.ITEM_DES (11522, //id
		                        27,
		                        "宠物书",
		                        "《奥论·折刃》",
		                        "此本为"+red("主动")+"技能,适合于"+yellow("稳重")+"性格的宠物。", //装备提示
		                        "来源: 挖宝获得", //来源
		                        "功能: 习得宠物技能", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// An active book for the 稳重 personality.
		data.Add ("11523",
		          new ldbDefine.ITEM_DES (11523, //id
		                        27,
		                        "宠物书",
		                        "《奥论·反易》",
		                        "此本为"+red("主动")+"技能,适合于"+yellow("稳重")+"性格的宠物。", //装备提示
		                        "来源: 挖宝获得", //来源
		                        "功能: 习得宠物技能", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// An active book for the 稳重 personality.
		data.Add ("11524",
		          new ldbDefine.ITEM_DES (11524, //id
		                        27,
		                        "宠物书",
		                        "《奥论·守护》",
		                        "此本为"+red("主动")+"技能,适合于"+yellow("稳重")+"性格的宠物。", //装备提示
		                        "来源: 挖宝获得", //来源
		                        "功能: 习得宠物技能", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// An active book for the 稳重 personality.
		data.Add ("11525",
		          new ldbDefine.ITEM_DES (11525, //id
		                        27,
		                        "宠物书",
		                        "《奥论·换日》",
		                        "此本为"+red("主动")+"技能,适合于"+yellow("稳重")+"性格的宠物。", //装备提示
		                        "来源: 挖宝获得", //来源
		                        "功能: 习得宠物技能", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// An active book for the 稳重 personality.
		data.Add ("11526",
		          new ldbDefine.ITEM_DES (11526, //id
		                        27,
		                        "宠物书",
		                        "《奥论·调露》",
		                        "此本为"+red("主动")+"技能,适合于"+yellow("稳重")+"性格的宠物。", //装备提示
		                        "来源: 挖宝获得", //来源
		                        "功能: 习得宠物技能", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The last of the seven steady active books.
		data.Add ("11527",
		          new ldbDefine.ITEM_DES (11527, //id
		                        27,
		                        "宠物书",
		                        "《奥论·鸣惊》",
		                        "此本为"+red("主动")+"技能,适合于"+yellow("稳重")+"性格的宠物。", //装备提示
		                        "来源: 挖宝获得", //来源
		                        "功能: 习得宠物技能", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );

		// Starts the passive books for the 凶猛 personality, 11531 to 11540. Here 被动 is coloured
		// blue, so blue marks the passive kind while red marks the personality.
		data.Add ("11531",
		          new ldbDefine.ITEM_DES (11531, //id
		                        27,
		                        "宠物书",
		                        "《奥论·狂怒》",
		                        "此本为"+blue("被动")+"技能,适合于"+red("凶猛")+"性格的宠物。", //装备提示
		                        "来源: 挖宝获得", //来源
		                        "功能: 习得宠物技能", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// A passive book for the 凶猛 personality.
		data.Add ("11532",
		          new ldbDefine.ITEM_DES (11532, //id
		                        27,
		                        "宠物书",
		                        "《奥论·可再》",
		                        "此本为"+blue("被动")+"技能,适合于"+red("凶猛")+"性格的宠物。", //装备提示
		                        "来源: 挖宝获得", //来源
		                        "功能: 习得宠物技能", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// A passive book for the 凶猛 personality.
		data.Add ("11533",
		          new ldbDefine.ITEM_DES (11533, //id
		                        27,
		                        "宠物书",
		                        "《奥论·舔刀》",
		                        "此本为"+blue("被动")+"技能,适合于"+red("凶猛")+"性格的宠物。", //装备提示
		                        "来源: 挖宝获得", //来源
		                        "功能: 习得宠物技能", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		
		// A passive book for the 凶猛 personality.
		data.Add ("11534",
		          new ldbDefine.ITEM_DES (11534, //id
		                        27,
		                        "宠物书",
		                        "《奥论·聚积》",
		                        "此本为"+blue("被动")+"技能,适合于"+red("凶猛")+"性格的宠物。", //装备提示
		                        "来源: 挖宝获得", //来源
		                        "功能: 习得宠物技能", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		
		// A passive book for the 凶猛 personality.
		data.Add ("11535",
		          new ldbDefine.ITEM_DES (11535, //id
		                        27,
		                        "宠物书",
		                        "《奥论·横祸》",
		                        "此本为"+blue("被动")+"技能,适合于"+red("凶猛")+"性格的宠物。", //装备提示
		                        "来源: 挖宝获得", //来源
		                        "功能: 习得宠物技能", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		
		// A passive book for the 凶猛 personality.
		data.Add ("11536",
		          new ldbDefine.ITEM_DES (11536, //id
		                        27,
		                        "宠物书",
		                        "《奥论·执意》",
		                        "此本为"+blue("被动")+"技能,适合于"+red("凶猛")+"性格的宠物。", //装备提示
		                        "来源: 挖宝获得", //来源
		                        "功能: 习得宠物技能", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		
		// A passive book for the 凶猛 personality.
		data.Add ("11537",
		          new ldbDefine.ITEM_DES (11537, //id
		                        27,
		                        "宠物书",
		                        "《奥论·血荐》",
		                        "此本为"+blue("被动")+"技能,适合于"+red("凶猛")+"性格的宠物。", //装备提示
		                        "来源: 挖宝获得", //来源
		                        "功能: 习得宠物技能", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// A passive book for the 凶猛 personality.
		data.Add ("11538",
		          new ldbDefine.ITEM_DES (11538, //id
		                        27,
		                        "宠物书",
		                        "《奥论·撕裂》",
		                        "此本为"+blue("被动")+"技能,适合于"+red("凶猛")+"性格的宠物。", //装备提示
		                        "来源: 挖宝获得", //来源
		                        "功能: 习得宠物技能", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// A passive book for the 凶猛 personality.
		data.Add ("11539",
		          new ldbDefine.ITEM_DES (11539, //id
		                        27,
		                        "宠物书",
		                        "《奥论·必中》",
		                        "此本为"+blue("被动")+"技能,适合于"+red("凶猛")+"性格的宠物。", //装备提示
		                        "来源: 挖宝获得", //来源
		                        "功能: 习得宠物技能", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The last of the ten fierce passive books.
		data.Add ("11540",
		          new ldbDefine.ITEM_DES (11540, //id
		                        27,
		                        "宠物书",
		                        "《奥论·轮转》",
		                        "此本为"+blue("被动")+"技能,适合于"+red("凶猛")+"性格的宠物。", //装备提示
		                        "来源: 挖宝获得", //来源
		                        "功能: 习得宠物技能", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );

		// Starts the passive books for the 智慧 personality, 11551 to 11560, where both 被动 and 智慧
		// are blue.
		data.Add ("11551",
		          new ldbDefine.ITEM_DES (11551, //id
		                        27,
		                        "宠物书",
		                        "《奥论·法暴》",
		                        "此本为"+blue("被动")+"技能,适合于"+blue("智慧")+"性格的宠物。", //装备提示
		                        "来源: 挖宝获得", //来源
		                        "功能: 习得宠物技能", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// A passive book for the 智慧 personality.
		data.Add ("11552",
		          new ldbDefine.ITEM_DES (11552, //id
		                        27,
		                        "宠物书",
		                        "《奥论·二门》",
		                        "此本为"+blue("被动")+"技能,适合于"+blue("智慧")+"性格的宠物。", //装备提示
		                        "来源: 挖宝获得", //来源
		                        "功能: 习得宠物技能", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// A passive book for the 智慧 personality.
		data.Add ("11553",
		          new ldbDefine.ITEM_DES (11553, //id
		                        27,
		                        "宠物书",
		                        "《奥论·波动》",
		                        "此本为"+blue("被动")+"技能,适合于"+blue("智慧")+"性格的宠物。", //装备提示
		                        "来源: 挖宝获得", //来源
		                        "功能: 习得宠物技能", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		
		// A passive book for the 智慧 personality.
		data.Add ("11554",
		          new ldbDefine.ITEM_DES (11554, //id
		                        27,
		                        "宠物书",
		                        "《奥论·入魔》",
		                        "此本为"+blue("被动")+"技能,适合于"+blue("智慧")+"性格的宠物。", //装备提示
		                        "来源: 挖宝获得", //来源
		                        "功能: 习得宠物技能", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		
		// A passive book for the 智慧 personality.
		data.Add ("11555",
		          new ldbDefine.ITEM_DES (11555, //id
		                        27,
		                        "宠物书",
		                        "《奥论·四鼓》",
		                        "此本为"+blue("被动")+"技能,适合于"+blue("智慧")+"性格的宠物。", //装备提示
		                        "来源: 挖宝获得", //来源
		                        "功能: 习得宠物技能", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// A passive book for the 智慧 personality.
		data.Add ("11556",
		          new ldbDefine.ITEM_DES (11556, //id
		                        27,
		                        "宠物书",
		                        "《奥论·水渗》",
		                        "此本为"+blue("被动")+"技能,适合于"+blue("智慧")+"性格的宠物。", //装备提示
		                        "来源: 挖宝获得", //来源
		                        "功能: 习得宠物技能", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// A passive book for the 智慧 personality.
		data.Add ("11557",
		          new ldbDefine.ITEM_DES (11557, //id
		                        27,
		                        "宠物书",
		                        "《奥论·免礼》",
		                        "此本为"+blue("被动")+"技能,适合于"+blue("智慧")+"性格的宠物。", //装备提示
		                        "来源: 挖宝获得", //来源
		                        "功能: 习得宠物技能", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// A passive book for the 智慧 personality.
		data.Add ("11558",
		          new ldbDefine.ITEM_DES (11558, //id
		                        27,
		                        "宠物书",
		                        "《奥论·牺牲》",
		                        "此本为"+blue("被动")+"技能,适合于"+blue("智慧")+"性格的宠物。", //装备提示
		                        "来源: 挖宝获得", //来源
		                        "功能: 习得宠物技能", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// A passive book for the 智慧 personality.
		data.Add ("11559",
		          new ldbDefine.ITEM_DES (11559, //id
		                        27,
		                        "宠物书",
		                        "《奥论·似识》",
		                        "此本为"+blue("被动")+"技能,适合于"+blue("智慧")+"性格的宠物。", //装备提示
		                        "来源: 挖宝获得", //来源
		                        "功能: 习得宠物技能", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The last of the ten wise passive books.
		data.Add ("11560",
		          new ldbDefine.ITEM_DES (11560, //id
		                        27,
		                        "宠物书",
		                        "《奥论·金兰》",
		                        "此本为"+blue("被动")+"技能,适合于"+blue("智慧")+"性格的宠物。", //装备提示
		                        "来源: 挖宝获得", //来源
		                        "功能: 习得宠物技能", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );

		// Starts the passive books for the 稳重 personality, 11571 to 11580, with blue 被动 and yellow
		// 稳重.
		data.Add ("11571",
		          new ldbDefine.ITEM_DES (11571, //id
		                        27,
		                        "宠物书",
		                        "《奥论·自爆》",
		                        "此本为"+blue("被动")+"技能,适合于"+yellow("稳重")+"性格的宠物。", //装备提示
		                        "来源: 挖宝获得", //来源
		                        "功能: 习得宠物技能", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// A passive book for the 稳重 personality.
		data.Add ("11572",
		          new ldbDefine.ITEM_DES (11572, //id
		                        27,
		                        "宠物书",
		                        "《奥论·蓄藏》",
		                        "此本为"+blue("被动")+"技能,适合于"+yellow("稳重")+"性格的宠物。", //装备提示
		                        "来源: 挖宝获得", //来源
		                        "功能: 习得宠物技能", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// A passive book for the 稳重 personality.
		data.Add ("11573",
		          new ldbDefine.ITEM_DES (11573, //id
		                        27,
		                        "宠物书",
		                        "《奥论·反震》",
		                        "此本为"+blue("被动")+"技能,适合于"+yellow("稳重")+"性格的宠物。", //装备提示
		                        "来源: 挖宝获得", //来源
		                        "功能: 习得宠物技能", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// A passive book for the 稳重 personality.
		data.Add ("11574",
		          new ldbDefine.ITEM_DES (11574, //id
		                        27,
		                        "宠物书",
		                        "《奥论·觉悟》",
		                        "此本为"+blue("被动")+"技能,适合于"+yellow("稳重")+"性格的宠物。", //装备提示
		                        "来源: 挖宝获得", //来源
		                        "功能: 习得宠物技能", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		
		// A passive book for the 稳重 personality.
		data.Add ("11575",
		          new ldbDefine.ITEM_DES (11575, //id
		                        27,
		                        "宠物书",
		                        "《奥论·复萌》",
		                        "此本为"+blue("被动")+"技能,适合于"+yellow("稳重")+"性格的宠物。", //装备提示
		                        "来源: 挖宝获得", //来源
		                        "功能: 习得宠物技能", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// A passive book for the 稳重 personality.
		data.Add ("11576",
		          new ldbDefine.ITEM_DES (11576, //id
		                        27,
		                        "宠物书",
		                        "《奥论·后发》",
		                        "此本为"+blue("被动")+"技能,适合于"+yellow("稳重")+"性格的宠物。", //装备提示
		                        "来源: 挖宝获得", //来源
		                        "功能: 习得宠物技能", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// A passive book for the 稳重 personality.
		data.Add ("11577",
		          new ldbDefine.ITEM_DES (11577, //id
		                        27,
		                        "宠物书",
		                        "《奥论·默佑》",
		                        "此本为"+blue("被动")+"技能,适合于"+yellow("稳重")+"性格的宠物。", //装备提示
		                        "来源: 挖宝获得", //来源
		                        "功能: 习得宠物技能", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// A passive book for the 稳重 personality.
		data.Add ("11578",
		          new ldbDefine.ITEM_DES (11578, //id
		                        27,
		                        "宠物书",
		                        "《奥论·亮眼》",
		                        "此本为"+blue("被动")+"技能,适合于"+yellow("稳重")+"性格的宠物。", //装备提示
		                        "来源: 挖宝获得", //来源
		                        "功能: 习得宠物技能", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// A passive book for the 稳重 personality.
		data.Add ("11579",
		          new ldbDefine.ITEM_DES (11579, //id
		                        27,
		                        "宠物书",
		                        "《奥论·妙空》",
		                        "此本为"+blue("被动")+"技能,适合于"+yellow("稳重")+"性格的宠物。", //装备提示
		                        "来源: 挖宝获得", //来源
		                        "功能: 习得宠物技能", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The last of the ten steady passive books.
		data.Add ("11580",
		          new ldbDefine.ITEM_DES (11580, //id
		                        27,
		                        "宠物书",
		                        "《奥论·汲法》",
		                        "此本为"+blue("被动")+"技能,适合于"+yellow("稳重")+"性格的宠物。", //装备提示
		                        "来源: 挖宝获得", //来源
		                        "功能: 习得宠物技能", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );

		// Starts twelve general passive books, 11591 to 11602. Their tooltip differs in form: it
		// adds 通用 before the blue 被动 and colours 所有性格 green. The 性格 word falls inside the green
		// span here, whereas in the other books it comes after the coloured personality.
		data.Add ("11591",
		          new ldbDefine.ITEM_DES (11591, //id
		                        27,
		                        "宠物书",
		                        "《奥论·阎助》",
		                        "此本为通用"+blue("被动")+"技能,适合于"+green("所有性格")+"的宠物。", //装备提示
		                        "来源: 挖宝获得", //来源
		                        "功能: 习得宠物技能", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// A general passive book, with the same tooltip as 11591.
		data.Add ("11592",
		          new ldbDefine.ITEM_DES (11592, //id
		                        27,
		                        "宠物书",
		                        "《奥论·临下》",
		                        "此本为通用"+blue("被动")+"技能,适合于"+green("所有性格")+"的宠物。", //装备提示
		                        "来源: 挖宝获得", //来源
		                        "功能: 习得宠物技能", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// A general passive book.
		data.Add ("11593",
		          new ldbDefine.ITEM_DES (11593, //id
		                        27,
		                        "宠物书",
		                        "《奥论·金刚》",
		                        "此本为通用"+blue("被动")+"技能,适合于"+green("所有性格")+"的宠物。", //装备提示
		                        "来源: 挖宝获得", //来源
		                        "功能: 习得宠物技能", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// A general passive book.
		data.Add ("11594",
		          new ldbDefine.ITEM_DES (11594, //id
		                        27,
		                        "宠物书",
		                        "《奥论·绕指》",
		                        "此本为通用"+blue("被动")+"技能,适合于"+green("所有性格")+"的宠物。", //装备提示
		                        "来源: 挖宝获得", //来源
		                        "功能: 习得宠物技能", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// A general passive book.
		data.Add ("11595",
		          new ldbDefine.ITEM_DES (11595, //id
		                        27,
		                        "宠物书",
		                        "《奥论·纷纭》",
		                        "此本为通用"+blue("被动")+"技能,适合于"+green("所有性格")+"的宠物。", //装备提示
		                        "来源: 挖宝获得", //来源
		                        "功能: 习得宠物技能", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		
		// A general passive book.
		data.Add ("11596",
		          new ldbDefine.ITEM_DES (11596, //id
		                        27,
		                        "宠物书",
		                        "《奥论·寸步》",
		                        "此本为通用"+blue("被动")+"技能,适合于"+green("所有性格")+"的宠物。", //装备提示
		                        "来源: 挖宝获得", //来源
		                        "功能: 习得宠物技能", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// A general passive book.
		data.Add ("11597",
		          new ldbDefine.ITEM_DES (11597, //id
		                        27,
		                        "宠物书",
		                        "《奥论·沉寂》",
		                        "此本为通用"+blue("被动")+"技能,适合于"+green("所有性格")+"的宠物。", //装备提示
		                        "来源: 挖宝获得", //来源
		                        "功能: 习得宠物技能", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// A general passive book.
		data.Add ("11598",
		          new ldbDefine.ITEM_DES (11598, //id
		                        27,
		                        "宠物书",
		                        "《奥论·凌波》",
		                        "此本为通用"+blue("被动")+"技能,适合于"+green("所有性格")+"的宠物。", //装备提示
		                        "来源: 挖宝获得", //来源
		                        "功能: 习得宠物技能", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// A general passive book.
		data.Add ("11599",
		          new ldbDefine.ITEM_DES (11599, //id
		                        27,
		                        "宠物书",
		                        "《奥论·润泽》",
		                        "此本为通用"+blue("被动")+"技能,适合于"+green("所有性格")+"的宠物。", //装备提示
		                        "来源: 挖宝获得", //来源
		                        "功能: 习得宠物技能", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// A general passive book.
		data.Add ("11600",
		          new ldbDefine.ITEM_DES (11600, //id
		                        27,
		                        "宠物书",
		                        "《奥论·转瞬》",
		                        "此本为通用"+blue("被动")+"技能,适合于"+green("所有性格")+"的宠物。", //装备提示
		                        "来源: 挖宝获得", //来源
		                        "功能: 习得宠物技能", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// A general passive book.
		data.Add ("11601",
		          new ldbDefine.ITEM_DES (11601, //id
		                        27,
		                        "宠物书",
		                        "《奥论·孤掷》",
		                        "此本为通用"+blue("被动")+"技能,适合于"+green("所有性格")+"的宠物。", //装备提示
		                        "来源: 挖宝获得", //来源
		                        "功能: 习得宠物技能", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The last general passive book, which ends the pet-book section.
		data.Add ("11602",
		          new ldbDefine.ITEM_DES (11602, //id
		                        27,
		                        "宠物书",
		                        "《奥论·后背》",
		                        "此本为通用"+blue("被动")+"技能,适合于"+green("所有性格")+"的宠物。", //装备提示
		                        "来源: 挖宝获得", //来源
		                        "功能: 习得宠物技能", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );


		// A random pet-egg placeholder that passes 28 as the second argument, as do the named eggs
		// that follow.
		data.Add ("9010",
		          new ldbDefine.ITEM_DES (9010, //id
		                        28,
		                        "宠物蛋",
		                        "宠物蛋",
		                        "这是一个什么蛋呢？", //装备提示
		                        "来源: 关卡掉落", //来源
		                        "功能: 孵化后获得宠物", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );

		// Starts thirty eggs, 11701 to 11730, each named "蛋·" plus a creature. The spirits 11801
		// to 11830 use the same creature names, with "魄·" in place of "蛋·", at ids exactly 100
		// higher. For example, 蛋·虾兵 at 11701 pairs with 魄·虾兵 at 11801.
		data.Add ("11701",
		          new ldbDefine.ITEM_DES (11701, //id
		                        28,
		                        "宠物蛋",
		                        "蛋·虾兵",
		                        "龙宫的小虾兵,喜欢到边春滩上晒太阳", //装备提示
		                        "来源: 关卡掉落", //来源
		                        "功能: 孵化后获得宠物", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The 蟹将 egg, paired with spirit 11802.
		data.Add ("11702",
		          new ldbDefine.ITEM_DES (11702, //id
		                        28,
		                        "宠物蛋",
		                        "蛋·蟹将",
		                        "龙宫的战将们,孔武有力", //装备提示
		                        "来源: 关卡掉落", //来源
		                        "功能: 孵化后获得宠物", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The 花妖 egg, paired with spirit 11803.
		data.Add ("11703",
		          new ldbDefine.ITEM_DES (11703, //id
		                        28,
		                        "宠物蛋",
		                        "蛋·花妖",
		                        "喜爱春风的花妖们对于边春滩的烈日不是很满意", //装备提示
		                        "来源: 关卡掉落", //来源
		                        "功能: 孵化后获得宠物", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The 龟怪 egg, paired with spirit 11804.
		data.Add ("11704",
		          new ldbDefine.ITEM_DES (11704, //id
		                        28,
		                        "宠物蛋",
		                        "蛋·龟怪",
		                        "悠然,悠闲", //装备提示
		                        "来源: 关卡掉落", //来源
		                        "功能: 孵化后获得宠物", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The 蛙怪 egg, paired with spirit 11805.
		data.Add ("11705",
		          new ldbDefine.ITEM_DES (11705, //id
		                        28,
		                        "宠物蛋",
		                        "蛋·蛙怪",
		                        "总是在冲锋陷阵时有着强力的呐喊声", //装备提示
		                        "来源: 关卡掉落", //来源
		                        "功能: 孵化后获得宠物", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The 鼠怪 egg, paired with spirit 11806.
		data.Add ("11706",
		          new ldbDefine.ITEM_DES (11706, //id
		                        28,
		                        "宠物蛋",
		                        "蛋·鼠怪",
		                        "贫富差距悬殊,经常成群结队出门打劫", //装备提示
		                        "来源: 关卡掉落", //来源
		                        "功能: 孵化后获得宠物", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The 夜叉 egg, paired with spirit 11807.
		data.Add ("11707",
		          new ldbDefine.ITEM_DES (11707, //id
		                        28,
		                        "宠物蛋",
		                        "蛋·夜叉",
		                        "虽然长相凶恶,胆子却是很小", //装备提示
		                        "来源: 关卡掉落", //来源
		                        "功能: 孵化后获得宠物", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The 异人 egg, paired with spirit 11808.
		data.Add ("11708",
		          new ldbDefine.ITEM_DES (11708, //id
		                        28,
		                        "宠物蛋",
		                        "蛋·异人",
		                        "身为凡人却拥有比妖怪更强大的能力", //装备提示
		                        "来源: 关卡掉落", //来源
		                        "功能: 孵化后获得宠物", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The 猪妖 egg, paired with spirit 11809.
		data.Add ("11709",
		          new ldbDefine.ITEM_DES (11709, //id
		                        28,
		                        "宠物蛋",
		                        "蛋·猪妖",
		                        "饱食终日", //装备提示
		                        "来源: 关卡掉落", //来源
		                        "功能: 孵化后获得宠物", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The 鱼精 egg, paired with spirit 11810.
		data.Add ("11710",
		          new ldbDefine.ITEM_DES (11710, //id
		                        28,
		                        "宠物蛋",
		                        "蛋·鱼精",
		                        "即使浮玉之木的水域越来越小,原住民仍不愿离开", //装备提示
		                        "来源: 关卡掉落", //来源
		                        "功能: 孵化后获得宠物", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The 竹妖 egg, paired with spirit 11811.
		data.Add ("11711",
		          new ldbDefine.ITEM_DES (11711, //id
		                        28,
		                        "宠物蛋",
		                        "蛋·竹妖",
		                        "一身清朗,沉默不语", //装备提示
		                        "来源: 关卡掉落", //来源
		                        "功能: 孵化后获得宠物", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The 麟 egg, paired with spirit 11812.
		data.Add ("11712",
		          new ldbDefine.ITEM_DES (11712, //id
		                        28,
		                        "宠物蛋",
		                        "蛋·麟",
		                        "有凡间女性的心思,喜欢雍容华贵的装饰品", //装备提示
		                        "来源: 关卡掉落", //来源
		                        "功能: 孵化后获得宠物", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The 桑树精 egg, paired with spirit 11813.
		data.Add ("11713",
		          new ldbDefine.ITEM_DES (11713, //id
		                        28,
		                        "宠物蛋",
		                        "蛋·桑树精",
		                        "由于自身枝干能做成乐器,天性喜爱音乐", //装备提示
		                        "来源: 关卡掉落", //来源
		                        "功能: 孵化后获得宠物", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The 虎妖 egg, paired with spirit 11814.
		data.Add ("11714",
		          new ldbDefine.ITEM_DES (11714, //id
		                        28,
		                        "宠物蛋",
		                        "蛋·虎妖",
		                        "讨厌被凡人叫做大虫,觉得不够威风", //装备提示
		                        "来源: 关卡掉落", //来源
		                        "功能: 孵化后获得宠物", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The 麒 egg, paired with spirit 11815.
		data.Add ("11715",
		          new ldbDefine.ITEM_DES (11715, //id
		                        28,
		                        "宠物蛋",
		                        "蛋·麒",
		                        "由于种族的濒临灭亡,各个忧心忡忡", //装备提示
		                        "来源: 关卡掉落", //来源
		                        "功能: 孵化后获得宠物", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The 女贼 egg, paired with spirit 11816.
		data.Add ("11716",
		          new ldbDefine.ITEM_DES (11716, //id
		                        28,
		                        "宠物蛋",
		                        "蛋·女贼",
		                        "身手敏捷,身形灵活,胆大心细", //装备提示
		                        "来源: 关卡掉落", //来源
		                        "功能: 孵化后获得宠物", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The 男盗 egg, paired with spirit 11817.
		data.Add ("11717",
		          new ldbDefine.ITEM_DES (11717, //id
		                        28,
		                        "宠物蛋",
		                        "蛋·男盗",
		                        "大多凭借凶狠的外貌唬人", //装备提示
		                        "来源: 关卡掉落", //来源
		                        "功能: 孵化后获得宠物", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The 蜘蛛精 egg, paired with spirit 11818.
		data.Add ("11718",
		          new ldbDefine.ITEM_DES (11718, //id
		                        28,
		                        "宠物蛋",
		                        "蛋·蜘蛛精",
		                        "捕猎的好手,耐心极强", //装备提示
		                        "来源: 关卡掉落", //来源
		                        "功能: 孵化后获得宠物", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The 厉鬼 egg, paired with spirit 11819.
		data.Add ("11719",
		          new ldbDefine.ITEM_DES (11719, //id
		                        28,
		                        "宠物蛋",
		                        "蛋·厉鬼",
		                        "死亡也阻挡不了心中的执念", //装备提示
		                        "来源: 关卡掉落", //来源
		                        "功能: 孵化后获得宠物", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The 守宫怪 egg, paired with spirit 11820.
		data.Add ("11720",
		          new ldbDefine.ITEM_DES (11720, //id
		                        28,
		                        "宠物蛋",
		                        "蛋·守宫怪",
		                        "喜欢留守于自己的领地,对侵入者深恶痛绝", //装备提示
		                        "来源: 关卡掉落", //来源
		                        "功能: 孵化后获得宠物", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The 鹦鹉精 egg, paired with spirit 11821.
		data.Add ("11721",
		          new ldbDefine.ITEM_DES (11721, //id
		                        28,
		                        "宠物蛋",
		                        "蛋·鹦鹉精",
		                        "毅国的雪染白了羽毛", //装备提示
		                        "来源: 关卡掉落", //来源
		                        "功能: 孵化后获得宠物", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The 蝙蝠精 egg, paired with spirit 11822.
		data.Add ("11722",
		          new ldbDefine.ITEM_DES (11722, //id
		                        28,
		                        "宠物蛋",
		                        "蛋·蝙蝠精",
		                        "被寒冷的空气冻得有点呆", //装备提示
		                        "来源: 关卡掉落", //来源
		                        "功能: 孵化后获得宠物", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The 蛟怪 egg, paired with spirit 11823.
		data.Add ("11723",
		          new ldbDefine.ITEM_DES (11723, //id
		                        28,
		                        "宠物蛋",
		                        "蛋·蛟怪",
		                        "龙的亲戚,但不知为何大多喜欢吃人", //装备提示
		                        "来源: 关卡掉落", //来源
		                        "功能: 孵化后获得宠物", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The 狐妖 egg, paired with spirit 11824.
		data.Add ("11724",
		          new ldbDefine.ITEM_DES (11724, //id
		                        28,
		                        "宠物蛋",
		                        "蛋·狐妖",
		                        "外在的放肆掩饰了真正的忠诚", //装备提示
		                        "来源: 关卡掉落", //来源
		                        "功能: 孵化后获得宠物", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The 兔精 egg, paired with spirit 11825.
		data.Add ("11725",
		          new ldbDefine.ITEM_DES (11725, //id
		                        28,
		                        "宠物蛋",
		                        "蛋·兔精",
		                        "毅国没有胡萝卜,兔精很惆怅", //装备提示
		                        "来源: 关卡掉落", //来源
		                        "功能: 孵化后获得宠物", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The 仙童 egg, paired with spirit 11826.
		data.Add ("11726",
		          new ldbDefine.ITEM_DES (11726, //id
		                        28,
		                        "宠物蛋",
		                        "蛋·仙童",
		                        "人小鬼大,法力不弱", //装备提示
		                        "来源: 关卡掉落", //来源
		                        "功能: 孵化后获得宠物", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The 猴妖 egg, paired with spirit 11827.
		data.Add ("11727",
		          new ldbDefine.ITEM_DES (11727, //id
		                        28,
		                        "宠物蛋",
		                        "蛋·猴妖",
		                        "似乎多半是齐天大圣的远房亲戚", //装备提示
		                        "来源: 关卡掉落", //来源
		                        "功能: 孵化后获得宠物", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The 鬼差 egg, paired with spirit 11828.
		data.Add ("11728",
		          new ldbDefine.ITEM_DES (11728, //id
		                        28,
		                        "宠物蛋",
		                        "蛋·鬼差",
		                        "逾矩了阴间的规定,不知来意是何", //装备提示
		                        "来源: 关卡掉落", //来源
		                        "功能: 孵化后获得宠物", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The 死士 egg, paired with spirit 11829.
		data.Add ("11729",
		          new ldbDefine.ITEM_DES (11729, //id
		                        28,
		                        "宠物蛋",
		                        "蛋·死士",
		                        "天界的各类死士,不知受谁指使", //装备提示
		                        "来源: 关卡掉落", //来源
		                        "功能: 孵化后获得宠物", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The 仙女 egg, the last of the thirty, paired with spirit 11830.
		data.Add ("11730",
		          new ldbDefine.ITEM_DES (11730, //id
		                        28,
		                        "宠物蛋",
		                        "蛋·仙女",
		                        "温柔多情,心狠手辣", //装备提示
		                        "来源: 关卡掉落", //来源
		                        "功能: 孵化后获得宠物", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );

		// A separate pair of eggs starts at 11781, with source "来源: VIP特权". They keep the +100
		// pairing with their spirits: 蛋·啸天 at 11781 pairs with 魄·啸天 at 11881.
		data.Add ("11781",
		          new ldbDefine.ITEM_DES (11781, //id
		                        28,
		                        "宠物蛋",
		                        "蛋·啸天",
		                        "一只人间长大的神犬。", //装备提示
		                        "来源: VIP特权", //来源
		                        "功能: 孵化后获得宠物", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );

		// The 二郎仔 egg, paired with spirit 11882.
		data.Add ("11782",
		          new ldbDefine.ITEM_DES (11782, //id
		                        28,
		                        "宠物蛋",
		                        "蛋·二郎仔",
		                        "传说中修行多年的妖怪,因神似某位神仙而得名。", //装备提示
		                        "来源: VIP特权", //来源
		                        "功能: 孵化后获得宠物", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );

		// A random spirit placeholder that passes 29 as the second argument. It and all the named
		// spirits pass 1 in the int just before the job, where the eggs pass 0.
		data.Add ("9011",
		          new ldbDefine.ITEM_DES (9011, //id
		                        29,
		                        "精魄",
		                        "随机的精魄",
		                        "宠物的精魄。", //装备提示
		                        "来源: 特殊奖励", //来源
		                        "功能: 提升宠物星级", //效果描述
		                        1,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );

		// Starts thirty spirits, 11801 to 11830. Apart from the name, they share one tooltip, one
		// source text "来源: 放生宠物" and one function text, so an edit to the shared wording has to be
		// repeated in every entry.
		data.Add ("11801",
		          new ldbDefine.ITEM_DES (11801, //id
		                        29,
		                        "精魄",
		                        "魄·虾兵",
		                        "宠物的精魄。", //装备提示
		                        "来源: 放生宠物", //来源
		                        "功能: 提升宠物星级", //效果描述
		                        1,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The 蟹将 spirit, matching egg 11702.
		data.Add ("11802",
		          new ldbDefine.ITEM_DES (11802, //id
		                        29,
		                        "精魄",
		                        "魄·蟹将",
		                        "宠物的精魄。", //装备提示
		                        "来源: 放生宠物", //来源
		                        "功能: 提升宠物星级", //效果描述
		                        1,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The 花妖 spirit, matching egg 11703.
		data.Add ("11803",
		          new ldbDefine.ITEM_DES (11803, //id
		                        29,
		                        "精魄",
		                        "魄·花妖",
		                        "宠物的精魄。", //装备提示
		                        "来源: 放生宠物", //来源
		                        "功能: 提升宠物星级", //效果描述
		                        1,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The 龟怪 spirit, matching egg 11704.
		data.Add ("11804",
		          new ldbDefine.ITEM_DES (11804, //id
		                        29,
		                        "精魄",
		                        "魄·龟怪",
		                        "宠物的精魄。", //装备提示
		                        "来源: 放生宠物", //来源
		                        "功能: 提升宠物星级", //效果描述
		                        1,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The 蛙怪 spirit, matching egg 11705.
		data.Add ("11805",
		          new ldbDefine.ITEM_DES (11805, //id
		                        29,
		                        "精魄",
		                        "魄·蛙怪",
		                        "宠物的精魄。", //装备提示
		                        "来源: 放生宠物", //来源
		                        "功能: 提升宠物星级", //效果描述
		                        1,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The 鼠怪 spirit, matching egg 11706.
		data.Add ("11806",
		          new ldbDefine.ITEM_DES (11806, //id
		                        29,
		                        "精魄",
		                        "魄·鼠怪",
		                        "宠物的精魄。", //装备提示
		                        "来源: 放生宠物", //来源
		                        "功能: 提升宠物星级", //效果描述
		                        1,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The 夜叉 spirit, matching egg 11707.
		data.Add ("11807",
		          new ldbDefine.ITEM_DES (11807, //id
		                        29,
		                        "精魄",
		                        "魄·夜叉",
		                        "宠物的精魄。", //装备提示
		                        "来源: 放生宠物", //来源
		                        "功能: 提升宠物星级", //效果描述
		                        1,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The 异人 spirit, matching egg 11708.
		data.Add ("11808",
		          new ldbDefine.ITEM_DES (11808, //id
		                        29,
		                        "精魄",
		                        "魄·异人",
		                        "宠物的精魄。", //装备提示
		                        "来源: 放生宠物", //来源
		                        "功能: 提升宠物星级", //效果描述
		                        1,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The 猪妖 spirit, matching egg 11709.
		data.Add ("11809",
		          new ldbDefine.ITEM_DES (11809, //id
		                        29,
		                        "精魄",
		                        "魄·猪妖",
		                        "宠物的精魄。", //装备提示
		                        "来源: 放生宠物", //来源
		                        "功能: 提升宠物星级", //效果描述
		                        1,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The 鱼精 spirit, matching egg 11710.
		data.Add ("11810",
		          new ldbDefine.ITEM_DES (11810, //id
		                        29,
		                        "精魄",
		                        "魄·鱼精",
		                        "宠物的精魄。", //装备提示
		                        "来源: 放生宠物", //来源
		                        "功能: 提升宠物星级", //效果描述
		                        1,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The 竹妖 spirit, matching egg 11711.
		data.Add ("11811",
		          new ldbDefine.ITEM_DES (11811, //id
		                        29,
		                        "精魄",
		                        "魄·竹妖",
		                        "宠物的精魄。", //装备提示
		                        "来源: 放生宠物", //来源
		                        "功能: 提升宠物星级", //效果描述
		                        1,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The 麟 spirit, matching egg 11712.
		data.Add ("11812",
		          new ldbDefine.ITEM_DES (11812, //id
		                        29,
		                        "精魄",
		                        "魄·麟",
		                        "宠物的精魄。", //装备提示
		                        "来源: 放生宠物", //来源
		                        "功能: 提升宠物星级", //效果描述
		                        1,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The 桑树精 spirit, matching egg 11713.
		data.Add ("11813",
		          new ldbDefine.ITEM_DES (11813, //id
		                        29,
		                        "精魄",
		                        "魄·桑树精",
		                        "宠物的精魄。", //装备提示
		                        "来源: 放生宠物", //来源
		                        "功能: 提升宠物星级", //效果描述
		                        1,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The 虎妖 spirit, matching egg 11714.
		data.Add ("11814",
		          new ldbDefine.ITEM_DES (11814, //id
		                        29,
		                        "精魄",
		                        "魄·虎妖",
		                        "宠物的精魄。", //装备提示
		                        "来源: 放生宠物", //来源
		                        "功能: 提升宠物星级", //效果描述
		                        1,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The 麒 spirit, matching egg 11715.
		data.Add ("11815",
		          new ldbDefine.ITEM_DES (11815, //id
		                        29,
		                        "精魄",
		                        "魄·麒",
		                        "宠物的精魄。", //装备提示
		                        "来源: 放生宠物", //来源
		                        "功能: 提升宠物星级", //效果描述
		                        1,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The 女贼 spirit, matching egg 11716.
		data.Add ("11816",
		          new ldbDefine.ITEM_DES (11816, //id
		                        29,
		                        "精魄",
		                        "魄·女贼",
		                        "宠物的精魄。", //装备提示
		                        "来源: 放生宠物", //来源
		                        "功能: 提升宠物星级", //效果描述
		                        1,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The 男盗 spirit, matching egg 11717.
		data.Add ("11817",
		          new ldbDefine.ITEM_DES (11817, //id
		                        29,
		                        "精魄",
		                        "魄·男盗",
		                        "宠物的精魄。", //装备提示
		                        "来源: 放生宠物", //来源
		                        "功能: 提升宠物星级", //效果描述
		                        1,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The 蜘蛛精 spirit, matching egg 11718.
		data.Add ("11818",
		          new ldbDefine.ITEM_DES (11818, //id
		                        29,
		                        "精魄",
		                        "魄·蜘蛛精",
		                        "宠物的精魄。", //装备提示
		                        "来源: 放生宠物", //来源
		                        "功能: 提升宠物星级", //效果描述
		                        1,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The 厉鬼 spirit, matching egg 11719.
		data.Add ("11819",
		          new ldbDefine.ITEM_DES (11819, //id
		                        29,
		                        "精魄",
		                        "魄·厉鬼",
		                        "宠物的精魄。", //装备提示
		                        "来源: 放生宠物", //来源
		                        "功能: 提升宠物星级", //效果描述
		                        1,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The 守宫怪 spirit, matching egg 11720.
		data.Add ("11820",
		          new ldbDefine.ITEM_DES (11820, //id
		                        29,
		                        "精魄",
		                        "魄·守宫怪",
		                        "宠物的精魄。", //装备提示
		                        "来源: 放生宠物", //来源
		                        "功能: 提升宠物星级", //效果描述
		                        1,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The 鹦鹉精 spirit, matching egg 11721.
		data.Add ("11821",
		          new ldbDefine.ITEM_DES (11821, //id
		                        29,
		                        "精魄",
		                        "魄·鹦鹉精",
		                        "宠物的精魄。", //装备提示
		                        "来源: 放生宠物", //来源
		                        "功能: 提升宠物星级", //效果描述
		                        1,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The 蝙蝠精 spirit, matching egg 11722.
		data.Add ("11822",
		          new ldbDefine.ITEM_DES (11822, //id
		                        29,
		                        "精魄",
		                        "魄·蝙蝠精",
		                        "宠物的精魄。", //装备提示
		                        "来源: 放生宠物", //来源
		                        "功能: 提升宠物星级", //效果描述
		                        1,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The 蛟怪 spirit, matching egg 11723.
		data.Add ("11823",
		          new ldbDefine.ITEM_DES (11823, //id
		                        29,
		                        "精魄",
		                        "魄·蛟怪",
		                        "宠物的精魄。", //装备提示
		                        "来源: 放生宠物", //来源
		                        "功能: 提升宠物星级", //效果描述
		                        1,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The 狐妖 spirit, matching egg 11724.
		data.Add ("11824",
		          new ldbDefine.ITEM_DES (11824, //id
		                        29,
		                        "精魄",
		                        "魄·狐妖",
		                        "宠物的精魄。", //装备提示
		                        "来源: 放生宠物", //来源
		                        "功能: 提升宠物星级", //效果描述
		                        1,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The 兔精 spirit, matching egg 11725.
		data.Add ("11825",
		          new ldbDefine.ITEM_DES (11825, //id
		                        29,
		                        "精魄",
		                        "魄·兔精",
		                        "宠物的精魄。", //装备提示
		                        "来源: 放生宠物", //来源
		                        "功能: 提升宠物星级", //效果描述
		                        1,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The 仙童 spirit, matching egg 11726.
		data.Add ("11826",
		          new ldbDefine.ITEM_DES (11826, //id
		                        29,
		                        "精魄",
		                        "魄·仙童",
		                        "宠物的精魄。", //装备提示
		                        "来源: 放生宠物", //来源
		                        "功能: 提升宠物星级", //效果描述
		                        1,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The 猴妖 spirit, matching egg 11727.
		data.Add ("11827",
		          new ldbDefine.ITEM_DES (11827, //id
		                        29,
		                        "精魄",
		                        "魄·猴妖",
		                        "宠物的精魄。", //装备提示
		                        "来源: 放生宠物", //来源
		                        "功能: 提升宠物星级", //效果描述
		                        1,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The 鬼差 spirit, matching egg 11728.
		data.Add ("11828",
		          new ldbDefine.ITEM_DES (11828, //id
		                        29,
		                        "精魄",
		                        "魄·鬼差",
		                        "宠物的精魄。", //装备提示
		                        "来源: 放生宠物", //来源
		                        "功能: 提升宠物星级", //效果描述
		                        1,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The 死士 spirit, matching egg 11729.
		data.Add ("11829",
		          new ldbDefine.ITEM_DES (11829, //id
		                        29,
		                        "精魄",
		                        "魄·死士",
		                        "宠物的精魄。", //装备提示
		                        "来源: 放生宠物", //来源
		                        "功能: 提升宠物星级", //效果描述
		                        1,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The 仙女 spirit, matching egg 11730, the last of the thirty.
		data.Add ("11830",
		          new ldbDefine.ITEM_DES (11830, //id
		                        29,
		                        "精魄",
		                        "魄·仙女",
		                        "宠物的精魄。", //装备提示
		                        "来源: 放生宠物", //来源
		                        "功能: 提升宠物星级", //效果描述
		                        1,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );

		// The spirit for the VIP egg 11781. Its source text is "来源: VIP特权" instead of the 放生宠物
		// used by the other spirits.
		data.Add ("11881",
		          new ldbDefine.ITEM_DES (11881, //id
		                        29,
		                        "精魄",
		                        "魄·啸天",
		                        "宠物的精魄。", //装备提示
		                        "来源: VIP特权", //来源
		                        "功能: 提升宠物星级", //效果描述
		                        1,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );

		// The spirit for the VIP egg 11782.
		data.Add ("11882",
		          new ldbDefine.ITEM_DES (11882, //id
		                        29,
		                        "精魄",
		                        "魄·二郎仔",
		                        "宠物的精魄。", //装备提示
		                        "来源: VIP特权", //来源
		                        "功能: 提升宠物星级", //效果描述
		                        1,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );

		// Starts the home-gathering materials, which pass 30 as the second argument. There are
		// three raw inputs: 12001 from mining, 12011 from gathering and 12021 from hunting. Each
		// begins a chain of six tiers in the ids just above it, so the ore chain is 12002 to
		// 12007.
		data.Add ("12001",
		          new ldbDefine.ITEM_DES (12001, //id
		                        30,
		                        "1级原材料",
		                        "矿渣",
		                        "通体坚硬的矿石,敲击有铃音", //装备提示
		                        "来源: 家园挖矿", //来源
		                        "功能: 合成1级矿石", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The raw input of the herb chain. Its function text names 1级药材, which is 12012.
		data.Add ("12011",
		          new ldbDefine.ITEM_DES (12011, //id
		                        30,
		                        "1级原材料",
		                        "药草",
		                        "此草永远右斜,触之则迷乱", //装备提示
		                        "来源: 家园采集", //来源
		                        "功能: 合成1级药材", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The raw input of the leather chain. Its function text names 1级皮革, which is 12022.
		data.Add ("12021",
		          new ldbDefine.ITEM_DES (12021, //id
		                        30,
		                        "1级原材料",
		                        "毛皮",
		                        "来自神夏荒原区域的毛皮", //装备提示
		                        "来源: 家园打猎", //来源
		                        "功能: 合成1级皮革", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );

		// The first ore tier. Each tier's source text names the tier below it, so this one says
		// 矿渣, the next says 1级矿石, and so on up to 12007. The category text carries the tier
		// number, from 1级材料 to 6级材料. The source string here ends with a space, which is stored as
		// part of the text.
		data.Add ("12002",
		          new ldbDefine.ITEM_DES (12002, //id
		                        30,
		                        "1级材料",
		                        "1级矿石",
		                        "抗腐蚀的赤金色铜锭", //装备提示
		                        "来源: 矿渣合成 ", //来源
		                        "功能: 用于装备打造强化", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The second ore tier, made from 12002 according to its source text.
		data.Add ("12003",
		          new ldbDefine.ITEM_DES (12003, //id
		                        30,
		                        "2级材料",
		                        "2级矿石",
		                        "色彩奇异的金属锌,具有极强的可塑性", //装备提示
		                        "来源: 1级矿石合成 ", //来源
		                        "功能: 用于装备打造强化", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The third ore tier. Its tooltip ends with a space that is kept in the stored string.
		data.Add ("12004",
		          new ldbDefine.ITEM_DES (12004, //id
		                        30,
		                        "3级材料",
		                        "3级矿石",
		                        "散发一层幽光的金属锡,可延展成任意形状 ", //装备提示
		                        "来源: 2级矿石合成", //来源
		                        "功能: 用于装备打造强化", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The fourth ore tier, made from 12004.
		data.Add ("12005",
		          new ldbDefine.ITEM_DES (12005, //id
		                        30,
		                        "4级材料",
		                        "4级矿石",
		                        "如月般清冷的紫色水晶能左右触碰者周身灵气 ", //装备提示
		                        "来源: 3级矿石合成", //来源
		                        "功能: 用于装备打造强化", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The fifth ore tier, made from 12005.
		data.Add ("12006",
		          new ldbDefine.ITEM_DES (12006, //id
		                        30,
		                        "5级材料",
		                        "5级矿石",
		                        "精炼而得的高硬度铁锭,表面似乎并无所可观", //装备提示
		                        "来源: 4级矿石合成", //来源
		                        "功能: 用于装备打造强化", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The sixth ore tier, the top of the ore chain.
		data.Add ("12007",
		          new ldbDefine.ITEM_DES (12007, //id
		                        30,
		                        "6级材料",
		                        "6级矿石",
		                        "剔透温暖的白玉佳品,本身具有润养万物之力", //装备提示
		                        "来源: 5级矿石合成", //来源
		                        "功能: 用于装备打造强化", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );

		// The first herb tier, made from 药草 (12011). It starts a chain up to 12017 that mirrors
		// the ore chain.
		data.Add ("12012",
		          new ldbDefine.ITEM_DES (12012, //id
		                        30,
		                        "1级材料",
		                        "1级药材",
		                        "草木虽无情因依尚可生", //装备提示
		                        "来源: 药草合成", //来源
		                        "功能: 用于装备打造强化", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The second herb tier.
		data.Add ("12013",
		          new ldbDefine.ITEM_DES (12013, //id
		                        30,
		                        "2级材料",
		                        "2级药材",
		                        "被赐予祝福的花魂,预示着祥瑞的出现", //装备提示
		                        "来源: 1级药材合成", //来源
		                        "功能: 用于装备打造强化", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The third herb tier.
		data.Add ("12014",
		          new ldbDefine.ITEM_DES (12014, //id
		                        30,
		                        "3级材料",
		                        "3级药材",
		                        "夜晚时发出万丈光芒,白昼则黯淡无光 ", //装备提示
		                        "来源: 2级药材合成", //来源
		                        "功能: 用于装备打造强化", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The fourth herb tier.
		data.Add ("12015",
		          new ldbDefine.ITEM_DES (12015, //id
		                        30,
		                        "4级材料",
		                        "4级药材",
		                        "神夏之中所有火种都无法使之燃烧,但惧水", //装备提示
		                        "来源: 3级药材合成", //来源
		                        "功能: 用于装备打造强化", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The fifth herb tier.
		data.Add ("12016",
		          new ldbDefine.ITEM_DES (12016, //id
		                        30,
		                        "5级材料",
		                        "5级药材",
		                        "漂浮之魂气仿佛另一个花魂", //装备提示
		                        "来源: 4级药材合成", //来源
		                        "功能: 用于装备打造强化", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The sixth herb tier, the top of the herb chain.
		data.Add ("12017",
		          new ldbDefine.ITEM_DES (12017, //id
		                        30,
		                        "6级材料",
		                        "6级药材",
		                        "当有鬼魅之物靠近,便会产生火光使鬼魅显形", //装备提示
		                        "来源: 5级药材合成", //来源
		                        "功能: 用于装备打造强化", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );

		// The first leather tier, made from 毛皮 (12021). It starts a chain up to 12027.
		data.Add ("12022",
		          new ldbDefine.ITEM_DES (12022, //id
		                        30,
		                        "1级材料",
		                        "1级皮革",
		                        "略有疙瘩的皮革,具有十分出色的保暖能力", //装备提示
		                        "来源: 毛皮合成", //来源
		                        "功能: 用于装备打造强化", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The second leather tier.
		data.Add ("12023",
		          new ldbDefine.ITEM_DES (12023, //id
		                        30,
		                        "2级材料",
		                        "2级皮革",
		                        "沙漠色彩的皮革,能抵挡烈日的炙烤", //装备提示
		                        "来源: 1级皮革合成", //来源
		                        "功能: 用于装备打造强化", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The third leather tier.
		data.Add ("12024",
		          new ldbDefine.ITEM_DES (12024, //id
		                        30,
		                        "3级材料",
		                        "3级皮革",
		                        "鲜红色皮革,有阵阵灵气笼罩", //装备提示
		                        "来源: 2级皮革合成", //来源
		                        "功能: 用于装备打造强化", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The fourth leather tier.
		data.Add ("12025",
		          new ldbDefine.ITEM_DES (12025, //id
		                        30,
		                        "4级材料",
		                        "4级皮革",
		                        "皮质柔软,可吸收部分蛊毒的侵蚀", //装备提示
		                        "来源: 3级皮革合成", //来源
		                        "功能: 用于装备打造强化", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The fifth leather tier.
		data.Add ("12026",
		          new ldbDefine.ITEM_DES (12026, //id
		                        30,
		                        "5级材料",
		                        "5级皮革",
		                        "妖气充盈的皮革,普通的法术无法损伤分毫", //装备提示
		                        "来源: 4级皮革合成", //来源
		                        "功能: 用于装备打造强化", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// The sixth leather tier, the top of the leather chain and of the three home-gathering
		// chains.
		data.Add ("12027",
		          new ldbDefine.ITEM_DES (12027, //id
		                        30,
		                        "6级材料",
		                        "6级皮革",
		                        "质感如绢的皮革,使用途径有待发现", //装备提示
		                        "来源: 5级皮革合成", //来源
		                        "功能: 用于装备打造强化", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// A random dice-fragment placeholder with 20 as the second argument. Its tooltip is the
		// same as that of the six numbered fragments that follow.
		data.Add ("9012",
		          new ldbDefine.ITEM_DES (9012, //id
		                        20,
		                        "消耗品",
		                        "未知的骰子碎片",
		                        "收集6种不同碎片,可在店小二处兑换银钩坊次数", //装备提示
		                        "来源: 特殊奖励", //来源
		                        "功能: 兑换银钩坊次数", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );

		// Starts six dice fragments, 13001 to 13006, named ·一 to ·六. Their shared tooltip asks for
		// 6 different fragments, and exactly six named fragments are added here; nothing in the
		// code ties that count to the text.
		data.Add ("13001",
		          new ldbDefine.ITEM_DES (13001, //id
		                        20,
		                        "消耗品",
		                        "骰子碎片·一",
		                        "收集6种不同碎片,可在店小二处兑换银钩坊次数", //装备提示
		                        "来源: 活动掉落", //来源
		                        "功能: 兑换银钩坊次数", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// Dice fragment ·二.
		data.Add ("13002",
		          new ldbDefine.ITEM_DES (13002, //id
		                        20,
		                        "消耗品",
		                        "骰子碎片·二",
		                        "收集6种不同碎片,可在店小二处兑换银钩坊次数", //装备提示
		                        "来源: 活动掉落", //来源
		                        "功能: 兑换银钩坊次数", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// Dice fragment ·三.
		data.Add ("13003",
		          new ldbDefine.ITEM_DES (13003, //id
		                        20,
		                        "消耗品",
		                        "骰子碎片·三",
		                        "收集6种不同碎片,可在店小二处兑换银钩坊次数", //装备提示
		                        "来源: 活动掉落", //来源
		                        "功能: 兑换银钩坊次数", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// Dice fragment ·四.
		data.Add ("13004",
		          new ldbDefine.ITEM_DES (13004, //id
		                        20,
		                        "消耗品",
		                        "骰子碎片·四",
		                        "收集6种不同碎片,可在店小二处兑换银钩坊次数", //装备提示
		                        "来源: 活动掉落", //来源
		                        "功能: 兑换银钩坊次数", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// Dice fragment ·五.
		data.Add ("13005",
		          new ldbDefine.ITEM_DES (13005, //id
		                        20,
		                        "消耗品",
		                        "骰子碎片·五",
		                        "收集6种不同碎片,可在店小二处兑换银钩坊次数", //装备提示
		                        "来源: 活动掉落", //来源
		                        "功能: 兑换银钩坊次数", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );
		// Dice fragment ·六, the last Add in the method. Any new item has to be added before the
		// serialisation below, or it will not appear in the saved file.
		data.Add ("13006",
		          new ldbDefine.ITEM_DES (13006, //id
		                        20,
		                        "消耗品",
		                        "骰子碎片·六",
		                        "收集6种不同碎片,可在店小二处兑换银钩坊次数", //装备提示
		                        "来源: 活动掉落", //来源
		                        "功能: 兑换银钩坊次数", //效果描述
		                        0,
		                        dataDefine.JOB.Common,
		                        0 //需求等级
		          )
		          );

		// Reflects over each ITEM_DES in the dictionary and produces one JSON object whose
		// property names are the dictionary keys. The markup added by the colour helpers is
		// carried through as part of the string values.
		string jdata = JsonMapper.ToJson (data);
		// Parses the text straight back into a JsonData tree, because SaveJsonFile is called with
		// a JsonData rather than with the dictionary or the string. If serialisation and parsing
		// did not agree, the error would surface here, before anything is written.
		JsonData data2 = JsonMapper.ToObject (jdata);
		// Writes the tree to the relative path "_LDB/itemDes.json". This is the only step in the
		// method that touches the file. Since it runs last, a failure in any Add above means no
		// file is written.
		resLoad.Instance.SaveJsonFile (data2, "_LDB/itemDes.json");
	}

}
