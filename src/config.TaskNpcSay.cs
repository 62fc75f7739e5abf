/*
 * Builds the quest-dialogue table in code and saves it as one JSON file. setTaskNpcSay creates a
 * TASKNPC_SAY for each task, fills its NPC id, its two line lists and its button captions, and
 * adds it to a dictionary under the task id's text. After the last entry, the dictionary goes
 * through LitJson to text, back into a JsonData tree, and out through resLoad.Instance to _LDB.
 * All data lives in the method body, so every change to dialogue, speakers or captions is an edit
 * to the blocks below.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using Common;
using LitJson;

/// <summary>
/// Holds the build step for data tables that are written out as JSON files under _LDB for runtime
/// code to load.
/// </summary>
public partial class config : Singleton<config>
{
    /// <summary>
    /// Builds the table of quest dialogue and writes it to _LDB/taskNpcSay.json. Each entry gives
    /// the quest's NPC, the lines spoken before the quest is done (lsNotDoneSay), the lines spoken
    /// once it is done (lsDoneSay), and the button captions. The whole file is rebuilt on every
    /// run, so a task left out here disappears from the output.
    /// </summary>
    private void setTaskNpcSay()
    {
        // Keys are the task id as a string, e.g. 10001 becomes "10001", which become the property
        // names in the JSON object. Dictionary.Add throws on a repeated key, so every taskId must
        // appear only once or the whole build stops before anything is saved.
        Dictionary<string, ldbDefine.TASKNPC_SAY> dicTask = new Dictionary<string, ldbDefine.TASKNPC_SAY>();

        // This entry sets doneBtn and notDoneBtn but not doOthers, so doOthers keeps whatever
        // default TASKNPC_SAY gives it.
        ldbDefine.TASKNPC_SAY tep_20000 = new ldbDefine.TASKNPC_SAY();
        // 20000 sits outside the 10001–10520 run that follows but is handled the same way. Its key
        // is "20000", and the order of Add calls does not matter for lookups by key.
        tep_20000.taskId = 20000;                                                                    //任务ID
        // The entry's npcId and the speaker of both its lines are the same id, 20513.
        tep_20000.npcId = 20513;                                                                                //npcID
        // lsNotDoneSay and lsDoneSay are added to directly and never assigned here, so TASKNPC_SAY
        // must create both lists itself. A list with no lines is written out empty.
        tep_20000.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20513, npcSay = "事情都没做完，咋就来要报酬了？" });
        // This task has exactly one line in each list, so the open and the finished state each
        // show a single NPC line and nothing from the player.
        tep_20000.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20513, npcSay = "阁下果然年轻有为，不负众望啊！" });
        tep_20000.doneBtn = "完成";
        tep_20000.notDoneBtn = "未完成";
        // Every block ends with an Add like this one. A block whose Add is left out is built and
        // then dropped, so its task gets no dialogue in the file.
        dicTask.Add(tep_20000.taskId.ToString(), tep_20000);

        // Every block creates a fresh TASKNPC_SAY, so one task's lists are never shared with
        // another's. Adding the same tep_ object under two keys would give both tasks the same
        // lines.
        ldbDefine.TASKNPC_SAY tep_10001 = new ldbDefine.TASKNPC_SAY();
        tep_10001.taskId = 10001;                                                                    //任务ID
        tep_10001.npcId = 20502;                                                                                //npcID
        // Each line names its own speaker, so a dialogue can switch between the NPC and the
        // player. Lines are kept in the order they are added, which is the order they are spoken.
        tep_10001.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "你醒了？" });
        // npcId -1 is used throughout this table for the player's side of the conversation, not
        // for any NPC.
        tep_10001.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "你是谁？" });
        // The six done lines alternate between 20502 and -1, three each, and lsNotDoneSay gets
        // nothing for this task.
        tep_10001.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "我叫午初。我说你们这些修行者们也真是的，动不动就辟谷，看，饿晕了吧。亏得我把你背回来呢。" });
        tep_10001.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "谢谢你帮助了我，都怪我太心急只顾着赶路找人，却忘记自身已经达到极限。你可知道黎武城在何处？" });
        tep_10001.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId =  20502, npcSay = "你往南边走，就能看到黎武城了，不过现在那里瘟疫肆虐，许多精怪都在黎武城附近的郊外盘桓，你想要过去，可不容易。" });
        tep_10001.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "我虽然学艺不精，也不会任由那些小怪们欺负，且让我去会会它们。" });
        // Almost every block sets the same two captions, "完成" and "未完成". The only exceptions are
        // the entries that use "开战" and the two that set doneBtn alone, so a caption change has to
        // be made in each block separately.
        tep_10001.doneBtn = "完成";
        tep_10001.notDoneBtn = "未完成";
        tep_10001.doOthers = "选择做别的";
        // The key is taken from taskId rather than typed out, so the key and the stored id cannot
        // drift apart.
        dicTask.Add(tep_10001.taskId.ToString(), tep_10001);

        // This task's NPC is 20501. Its three done lines go 20501, player, 20501, and the not-done
        // list stays empty.
        ldbDefine.TASKNPC_SAY tep_10003 = new ldbDefine.TASKNPC_SAY();
        tep_10003.taskId = 10003;                                                                    //任务ID
        tep_10003.npcId = 20501;                                                                                //npcID
        tep_10003.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20501, npcSay = "啊。陌生的面孔呢，你是第一次来这里吧。" });
        tep_10003.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "老人家好，我刚巧路过这里，不曾想村外到处是野生精怪，偏偏又没有称手的兵器，便想来这里看看。" });
        tep_10003.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20501, npcSay = "我这里的好东西可多了，看在你第一次来，这把武器你拿去防身好了。" });
        tep_10003.doneBtn = "完成";
        tep_10003.notDoneBtn = "未完成";
        // doOthers is given the same caption in this block and in every later one except 10235 and
        // 10236.
        tep_10003.doOthers = "选择做别的";
        dicTask.Add(tep_10003.taskId.ToString(), tep_10003);

        // The seven done lines start and end with 20502 and alternate throughout, four NPC lines
        // and three player lines.
        ldbDefine.TASKNPC_SAY tep_10005 = new ldbDefine.TASKNPC_SAY();
        tep_10005.taskId = 10005;                                                                    //任务ID
        tep_10005.npcId = 20502;                                                                                //npcID
        tep_10005.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "看不出来，你还挺有两下子的嘛！" });
        tep_10005.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId =  -1, npcSay = "我都快虚脱了你看不出来吗。呼……" });
        tep_10005.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "哈哈哈哈哈，看你出发的时候豪情壮志的模样，我还以为你有多厉害呢，原来也是个新人啊" });
        // A line holding only an ellipsis is still a full entry with its own speaker, so it takes
        // a step in the dialogue like any other line.
        tep_10005.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "……" });
        tep_10005.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "抱歉抱歉，看来你是真的不知道。我们战斗所获得的成长值都是会储存起来的，这些经验可以在日后助你直上云霄。" });
        tep_10005.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "还可以这样子修行吗？我明白了。" });
        tep_10005.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "去收集一个海底奇珍吧" });
        tep_10005.doneBtn = "完成";
        tep_10005.notDoneBtn = "未完成";
        tep_10005.doOthers = "选择做别的";
        dicTask.Add(tep_10005.taskId.ToString(), tep_10005);

        ldbDefine.TASKNPC_SAY tep_10006 = new ldbDefine.TASKNPC_SAY();
        tep_10006.taskId = 10006;                                                                    //任务ID
        tep_10006.npcId = 20502;                                                                                //npcID
        // This task has dialogue for both states: the player asks for directions while the quest
        // is still open, and a separate exchange follows once it is done.
        tep_10006.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "话说这海底奇珍应在何处采得。" });
        // The second not-done line is the NPC's reply, so the two not-done lines form one question
        // and answer shown while the quest is open.
        tep_10006.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "在边春滩，蟹将身上都会带有，阁下也可以去其他地方碰碰运气。" });
        // Seven done lines alternate between 20502 and -1, starting and ending with 20502.
        tep_10006.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "不错不错，你潜力果然挺大！" });
        tep_10006.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "不用拍的那么用力啦。" });
        tep_10006.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "啊，抱歉抱歉，太兴奋了就……" });
        tep_10006.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "现在我应该能很轻易的对付边春滩的虾兵了。" });
        tep_10006.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "要是他带同伙来了呢？" });
        tep_10006.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "这……" });
        tep_10006.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "我可真拿你没办法啊。真不知道你师父怎么心这么大，居然就这样把你丢出来了。给你。看在你帮了我们的份上。拿去吧。" });
        tep_10006.doneBtn = "完成";
        tep_10006.notDoneBtn = "未完成";
        tep_10006.doOthers = "选择做别的";
        dicTask.Add(tep_10006.taskId.ToString(), tep_10006);

        ldbDefine.TASKNPC_SAY tep_10007 = new ldbDefine.TASKNPC_SAY();
        tep_10007.taskId = 10007;                                                                    //任务ID
        tep_10007.npcId = 20502;                                                                                //npcID
        // Only a not-done line is given here; lsDoneSay stays empty for this task.
        tep_10007.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "想要宠物孵化去家园就可以了哟。" });
        // All three captions are set even though only the not-done list has text, so this entry
        // carries the same captions as its neighbours.
        tep_10007.doneBtn = "完成";
        tep_10007.notDoneBtn = "未完成";
        tep_10007.doOthers = "选择做别的";
        dicTask.Add(tep_10007.taskId.ToString(), tep_10007);

        // 20501 is this task's NPC. It has eight done lines and an empty not-done list.
        ldbDefine.TASKNPC_SAY tep_10010 = new ldbDefine.TASKNPC_SAY();
        tep_10010.taskId = 10010;                                                                    //任务ID
        tep_10010.npcId = 20501;                                                                                //npcID
        tep_10010.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20501, npcSay = "啊，年轻人，你过来一下。" });
        tep_10010.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "有钱爷爷，你有事找我？" });
        tep_10010.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20501, npcSay = "是有些事情想麻烦你。我听午初说你独闯了边春滩，可真是英雄年少。" });
        tep_10010.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId =  -1, npcSay = "有钱爷爷快别夸我了，我现在也只是一个初出茅庐的新人，要是我师父知道了我居然如此胡来，还不定会让我在太阳底下跪大半天呢。" });
        // This line and the next are both 20501, so one speaker can hold several lines in a row.
        // Nothing in the table forces speakers to alternate.
        tep_10010.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20501, npcSay = "你天赋异禀，想来你师父也很为你骄傲——咳，言归正传，这次叫住你，是有个不情之请，我那小孙女前几日病了，我费尽心思找齐了药材，却缺了一份药引，叫做粼光贝。" });
        tep_10010.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20501, npcSay = "只是这种贝类如今十分少见，大部分都被边春滩的那些花妖们收走了。那些精怪凶猛好斗，我们这村里的壮汉都不是她们的对手。所以才来拜托你。" });
        tep_10010.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "只是我身边的这个小家伙（宠物）好像从边春滩回来后就些无精打采的。" });
        tep_10010.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20501, npcSay = "没事，没事，这个小家伙只是体内的能量过于充沛了。" });
        tep_10010.doneBtn = "完成";
        tep_10010.notDoneBtn = "未完成";
        tep_10010.doOthers = "选择做别的";
        dicTask.Add(tep_10010.taskId.ToString(), tep_10010);

        ldbDefine.TASKNPC_SAY tep_10012 = new ldbDefine.TASKNPC_SAY();
        tep_10012.taskId = 10012;                                                                    //任务ID
        tep_10012.npcId = 20502;                                                                                //npcID
        // Three done lines go 20502, player, 20502, and no line is given for the open state.
        tep_10012.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "带着你家的小宠物散步呢。它现在的状态可真不错。" });
        tep_10012.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "是个很可爱的小家伙。" });
        tep_10012.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "这些小家伙样子可爱，但到底是精怪，本性凶残，你要是没有绝对的实力，可要小心被它反噬哦。" });
        tep_10012.doneBtn = "完成";
        tep_10012.notDoneBtn = "未完成";
        tep_10012.doOthers = "选择做别的";
        dicTask.Add(tep_10012.taskId.ToString(), tep_10012);

        ldbDefine.TASKNPC_SAY tep_10014 = new ldbDefine.TASKNPC_SAY();
        tep_10014.taskId = 10014;                                                                    //任务ID
        tep_10014.npcId = 20502;                                                                                //npcID
        tep_10014.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "几日不见，你的实力又大有长进。真是那什么姿容绝代，艳光四射——" });
        tep_10014.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "喂喂，这是夸人长得好看的。" });
        tep_10014.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "哎啊，你知道我在夸你就行了，具体的别在意，别在意。" });
        // The four done lines end with two 20502 lines in a row, and the last one sets up the next
        // errand.
        tep_10014.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "既然有这实力，不如去边春滩采一个听海螺。" });
        tep_10014.doneBtn = "完成";
        tep_10014.notDoneBtn = "未完成";
        tep_10014.doOthers = "选择做别的";
        dicTask.Add(tep_10014.taskId.ToString(), tep_10014);

        ldbDefine.TASKNPC_SAY tep_10015 = new ldbDefine.TASKNPC_SAY();
        tep_10015.taskId = 10015;                                                                    //任务ID
        tep_10015.npcId = 20502;                                                                                //npcID
        tep_10015.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "话说这听海螺应在何处采得。" });
        // This line is spoken by 20501 while the entry's npcId is 20502. The speaker shown comes
        // from each line's own npcId, not from the entry.
        tep_10015.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20501, npcSay = "在边春滩，乌龟身上都会带有，阁下也可以去其他地方碰碰运气。" });
        // The single done line also uses 20501, so two NPC ids appear in this task while the
        // entry's npcId stays 20502.
        tep_10015.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20501, npcSay = "非常感谢。" });
        tep_10015.doneBtn = "完成";
        tep_10015.notDoneBtn = "未完成";
        tep_10015.doOthers = "选择做别的";
        dicTask.Add(tep_10015.taskId.ToString(), tep_10015);

        ldbDefine.TASKNPC_SAY tep_10018 = new ldbDefine.TASKNPC_SAY();
        tep_10018.taskId = 10018;                                                                    //任务ID
        tep_10018.npcId = 20502;                                                                                //npcID
        // Four done lines alternate from 20502 and end with the player, and the not-done list is
        // empty.
        tep_10018.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "啊，想我苦苦修行百年，居然在这么短短的几日里被你追上了修为，真是，太丢脸了，太丢脸了。" });
        tep_10018.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "……好了，你别再丧气了，我还有事情要去做呢。" });
        tep_10018.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "你要去做什么？" });
        tep_10018.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "替村民们把边春滩的蛙精收拾了，那些蛙精把黎武城的瘟疫带了过来，不处理的话，村里的人都会染病的。" });
        tep_10018.doneBtn = "完成";
        tep_10018.notDoneBtn = "未完成";
        tep_10018.doOthers = "选择做别的";
        dicTask.Add(tep_10018.taskId.ToString(), tep_10018);

        ldbDefine.TASKNPC_SAY tep_10019 = new ldbDefine.TASKNPC_SAY();
        tep_10019.taskId = 10019;                                                                    //任务ID
        tep_10019.npcId = 20502;                                                                                //npcID
        // One not-done line from 20502 is followed by four done lines that alternate 20502 and -1
        // and end with the player.
        tep_10019.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "快去扫荡蛙怪吧！" });
        tep_10019.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "谢谢你帮我们清理了边春滩的那些蛙怪，要是放任他们在这里胡闹，那我们这个村子可就要遭殃了。" });
        tep_10019.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "举手之劳而已。" });
        tep_10019.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "这黎武城安逸了数百年，城内有国师坐诊，又有那么多的名医，可还是被这瘟疫闹得民不聊生。" });
        // Text is stored exactly as written here, including the ASCII question mark at the end,
        // which differs from the full-width marks used elsewhere.
        tep_10019.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "说起来，我这次在边春滩看到的那些蛙怪身上，带着一些古怪的卷轴，我再去取些过来，有钱爷爷你看看是否与这次的瘟疫有些关联?"});
        tep_10019.doneBtn = "完成";
        tep_10019.notDoneBtn = "未完成";
        tep_10019.doOthers = "选择做别的";
        dicTask.Add(tep_10019.taskId.ToString(), tep_10019);

        ldbDefine.TASKNPC_SAY tep_10020 = new ldbDefine.TASKNPC_SAY();
        tep_10020.taskId = 10020;                                                                    //任务ID
        tep_10020.npcId = 20027;                                                                                //npcID
        // In the battle tasks (10020, 10031, 10131, 10134), the whole exchange is in lsNotDoneSay.
        // The encounter happens before the quest counts as done.
        tep_10020.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20027, npcSay = "何人擅闯此地。" });
        // All six not-done lines alternate between 20027 and -1, starting with 20027 and ending
        // with the player.
        tep_10020.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "我只是……路过。" });
        tep_10020.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId =  20027, npcSay = "少耍嘴皮子，我还不知道你们这些凡人的心思，什么李思邈，王思邈，我们塔主不认识。" });
        tep_10020.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "李思邈？可是医仙李思邈？他真的来过这里？" });
        tep_10020.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20027, npcSay = "我不知道。赶快离开这里。（锤子捶地，发出一阵震动）" });
        tep_10020.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "你误会了我没有恶意，只是……我真的只是来找人而已。（完全听不进人话呢……）" });
        tep_10020.doneBtn = "完成";
        // The not-done caption here is "开战" instead of "未完成", so on this task that button starts
        // the fight.
        tep_10020.notDoneBtn = "开战";
        tep_10020.doOthers = "选择做别的";
        dicTask.Add(tep_10020.taskId.ToString(), tep_10020);

        ldbDefine.TASKNPC_SAY tep_10021 = new ldbDefine.TASKNPC_SAY();
        tep_10021.taskId = 10021;                                                                    //任务ID
        tep_10021.npcId = 20515;                                                                                //npcID
        // The player opens this exchange, so the first done line is -1 and 20515 only answers.
        tep_10021.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "初来黎武城，小二快把黎武城最好的酒和肉拿来。" });
        tep_10021.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20515, npcSay = "好嘞" });
        tep_10021.doneBtn = "完成";
        tep_10021.notDoneBtn = "未完成";
        tep_10021.doOthers = "选择做别的";
        dicTask.Add(tep_10021.taskId.ToString(), tep_10021);

        ldbDefine.TASKNPC_SAY tep_10023 = new ldbDefine.TASKNPC_SAY();
        tep_10023.taskId = 10023;                                                                    //任务ID
        tep_10023.npcId = 20511;                                                                                //npcID
        // Five done lines alternate from 20511. The first and third hold text in full-width
        // brackets, which are stored as ordinary lines under the same speaker id.
        tep_10023.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20511, npcSay = "（打铁中……）" });
        tep_10023.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "老人家？" });
        tep_10023.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20511, npcSay = "（继续打铁。）" });
        tep_10023.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "老人家——（看来得先投其所好了，铁匠，武器……）老人家，我听说你是这里最著名的铁匠，我想打造一把武器。" });
        tep_10023.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20511, npcSay = "打造武器？好说好说，只要你有上好的矿石，就算是绝世神兵我都能给你打出来！" });
        tep_10023.doneBtn = "完成";
        tep_10023.notDoneBtn = "未完成";
        tep_10023.doOthers = "选择做别的";
        dicTask.Add(tep_10023.taskId.ToString(), tep_10023);

        ldbDefine.TASKNPC_SAY tep_10025 = new ldbDefine.TASKNPC_SAY();
        tep_10025.taskId = 10025;                                                                    //任务ID
        tep_10025.npcId = 20511;                                                                                //npcID
        // This task gives only a not-done line and leaves lsDoneSay empty, the same shape as
        // 10007.
        tep_10025.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20511, npcSay = "去家园合成好矿石了再来" });
        tep_10025.doneBtn = "完成";
        tep_10025.notDoneBtn = "未完成";
        tep_10025.doOthers = "选择做别的";
        dicTask.Add(tep_10025.taskId.ToString(), tep_10025);

        ldbDefine.TASKNPC_SAY tep_10026 = new ldbDefine.TASKNPC_SAY();
        tep_10026.taskId = 10026;                                                                    //任务ID
        tep_10026.npcId = 20511;                                                                                //npcID
        // A single done line from 20511, with nothing in the not-done list.
        tep_10026.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20511, npcSay = "我还是头一次见到这个上乘的矿石，小老头有信心，能打造出全城，不，全国最好的神兵。" });

        tep_10026.doneBtn = "完成";
        tep_10026.notDoneBtn = "未完成";
        tep_10026.doOthers = "选择做别的";
        dicTask.Add(tep_10026.taskId.ToString(), tep_10026);

        ldbDefine.TASKNPC_SAY tep_10029 = new ldbDefine.TASKNPC_SAY();
        tep_10029.taskId = 10029;                                                                    //任务ID
        tep_10029.npcId = 20502;                                                                                //npcID
        // Three done lines go 20502, player, 20502, and nothing is shown for the open state.
        tep_10029.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "早啊，小英雄，看你这风尘仆仆的样子，莫不是在哪里栽了个跟头？" });
        tep_10029.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "没栽跟头，不过也差不多了，边春滩塔主句芒实力过人，难以应对。" });
        tep_10029.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "你收集两个深水之力我会告诉你更多。" });
        tep_10029.doneBtn = "完成";
        tep_10029.notDoneBtn = "未完成";
        tep_10029.doOthers = "选择做别的";
        dicTask.Add(tep_10029.taskId.ToString(), tep_10029);

        ldbDefine.TASKNPC_SAY tep_10030 = new ldbDefine.TASKNPC_SAY();
        tep_10030.taskId = 10030;                                                                    //任务ID
        tep_10030.npcId = 20502;                                                                                //npcID
        tep_10030.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "好霸道的妖力。这个武器上附加了深海之力，寻常人挨上一下，非得尸骨无存不可。感谢你捡回一条小命吧。" });
        // This line and the two after it are all -1, so the player speaks three times in a row
        // after one opening line from 20502.
        tep_10030.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "深海之力，一个普通的精怪，他的武器上怎么会附加上只有龙宫的兵将才能够装备在武器上的咒术。" });
        tep_10030.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "难道边春塔的人，跟龙宫有联系吗？可是这里离龙宫这么遥远，也只有医仙在这里现过踪迹，这武器上的深海之力，会是医仙附加上去的吗？" });
        tep_10030.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "午初，你在这里等我，我要再去趟边春塔，这次，我一定要见到塔主。" });
        tep_10030.doneBtn = "完成";
        tep_10030.notDoneBtn = "未完成";
        tep_10030.doOthers = "选择做别的";
        dicTask.Add(tep_10030.taskId.ToString(), tep_10030);

        ldbDefine.TASKNPC_SAY tep_10031 = new ldbDefine.TASKNPC_SAY();
        tep_10031.taskId = 10031;                                                                    //任务ID
        tep_10031.npcId = 20021;                                                                                //npcID
        // Fifteen not-done lines alternate between 20021 and -1, eight from the NPC and seven from
        // the player, with the NPC first and last.
        tep_10031.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20021, npcSay = "何人再此放肆。" });
        tep_10031.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "好，好强大的气息。" });
        tep_10031.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20021, npcSay = "回答我的问题。" });
        tep_10031.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "晚辈,有一事，想向您请教。" });
        tep_10031.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20021, npcSay = "驻守在我塔门口的鱼郎，可是你打伤的。" });
        tep_10031.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "出手伤人，的确是晚辈不对。但是事关医仙。不得已冒犯了。" });
        tep_10031.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20021, npcSay = "又是来找李思邈，我说了，那老头不在我这。有时候我真怀疑，你们人类的耳朵是不是只是装饰品，一句话要我两遍三遍的说，到最后仍是一个字都没听明白。" });
        tep_10031.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "这么说，医仙真的来过这里？恳请前辈告诉我医仙的去处。" });
        tep_10031.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20021, npcSay = "你与他是何种关系？" });
        tep_10031.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "他与我渊源深厚。" });
        tep_10031.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20021, npcSay = "（摇头）我虽然从未踏足尘世，但是也知道李思邈是龙宫医仙，你只是一介凡人。不过，你身上的气息是有些古怪，我竟看不出来你的底细。你不像是普通的人类，也不是仙家之人。你究竟是谁？" });
        // This text contains a {0} placeholder. Whatever shows this line has to fill it in, for
        // example with string.Format. Otherwise "{0}" appears as written.
        tep_10031.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "（沉默）晚辈{0}，仅此而已。" });
        tep_10031.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20021, npcSay = "你既然不肯说实话，我也不会勉强你。速速离去吧。" });
        tep_10031.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "晚辈没有一句虚言。" });
        tep_10031.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20021, npcSay = "如此，便让我来试上一试吧" });
        tep_10031.doneBtn = "完成";
        // This is a battle task as well, so its not-done button reads "开战".
        tep_10031.notDoneBtn = "开战";
        tep_10031.doOthers = "选择做别的";
        dicTask.Add(tep_10031.taskId.ToString(), tep_10031);

        ldbDefine.TASKNPC_SAY tep_10101 = new ldbDefine.TASKNPC_SAY();
        tep_10101.taskId = 10101;                                                                    //任务ID
        tep_10101.npcId = 20511;                                                                                //npcID
        // Two done lines from 20511 and then the player, with no not-done line.
        tep_10101.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20511, npcSay = "提升过的品质是可以传承给同类型装备的，这样新获得的得力装备就能继承以前强化的品质了，唯独极品装备是不能传承给低级装备的，切记。" });
        tep_10101.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "谢过老师傅。" });
        tep_10101.doneBtn = "完成";
        tep_10101.notDoneBtn = "未完成";
        tep_10101.doOthers = "选择做别的";
        dicTask.Add(tep_10101.taskId.ToString(), tep_10101);

        ldbDefine.TASKNPC_SAY tep_10103 = new ldbDefine.TASKNPC_SAY();
        tep_10103.taskId = 10103;                                                                    //任务ID
        tep_10103.npcId = 20511;                                                                                //npcID
        // Both done lines are 20511 with no reply from the player, so the exchange is only NPC
        // speech.
        tep_10103.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20511, npcSay = "极品武器还可以进一步强化其属性，会给你的技能带来很大帮助，分解不需要的极品武器即可轻松获得。" });
        tep_10103.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20511, npcSay = "在甜水阁的拍卖行那里也能买到江湖上各式各样的极品武器。等你收集到了足够的兵符再来我这里强化试试吧。" });

        tep_10103.doneBtn = "完成";
        tep_10103.notDoneBtn = "未完成";
        tep_10103.doOthers = "选择做别的";
        dicTask.Add(tep_10103.taskId.ToString(), tep_10103);

        ldbDefine.TASKNPC_SAY tep_10104 = new ldbDefine.TASKNPC_SAY();
        tep_10104.taskId = 10104;                                                                    //任务ID
        tep_10104.npcId = 20514;                                                                                //npcID
        // The player opens and 20514 answers, giving two done lines with the entry's own NPC
        // second.
        tep_10104.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "暖玉姐姐。听城里人说这边的拍卖行卖各种奇珍异宝。" });
        tep_10104.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20514, npcSay = "一人行走江湖，难免缺少各种材料，不妨了解一下。" });

        tep_10104.doneBtn = "完成";
        tep_10104.notDoneBtn = "未完成";
        tep_10104.doOthers = "选择做别的";
        dicTask.Add(tep_10104.taskId.ToString(), tep_10104);

        ldbDefine.TASKNPC_SAY tep_10105 = new ldbDefine.TASKNPC_SAY();
        tep_10105.taskId = 10105;                                                                    //任务ID
        tep_10105.npcId = 20513;                                                                                //npcID
        tep_10105.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20513, npcSay = "我的包裹呢？？" });
        // The open state has one 20513 line. The seven done lines alternate 20513 and -1 and start
        // and end with 20513.
        tep_10105.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20513, npcSay = "哎呀哎啊，我的好宝贝啊，我还以为我再也见不到你了。" });
        tep_10105.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "既然东西已经送到了，那我就告辞了……" });
        tep_10105.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20513, npcSay = "这位少侠，我还没好好谢谢你呢。" });
        tep_10105.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "我只是顺手罢了。" });
        tep_10105.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20513, npcSay = "小兄弟你别走嘛，相逢即是有缘。小二，上好酒。" });
        tep_10105.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "客气客气。" });
        // The count in this text is part of the string only. Nothing in this table links it to a
        // quest requirement, so changing the requirement does not change the line.
        tep_10105.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20513, npcSay = "其实这包裹是我在仑者之林捡到的，据说还有很多，少侠帮我再找来5个吧。" });

        tep_10105.doneBtn = "完成";
        tep_10105.notDoneBtn = "未完成";
        tep_10105.doOthers = "选择做别的";
        dicTask.Add(tep_10105.taskId.ToString(), tep_10105);

        ldbDefine.TASKNPC_SAY tep_10106 = new ldbDefine.TASKNPC_SAY();
        tep_10106.taskId = 10106;                                                                    //任务ID
        tep_10106.npcId = 20513;                                                                                //npcID
        // One not-done line from 20513 is followed by five done lines that alternate and start and
        // end with 20513.
        tep_10106.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20513, npcSay = "更多的染血的藏宝袋就在仑者之林。" });
        tep_10106.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20513, npcSay = "这些奖励你拿去吧。" });
        tep_10106.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "大闯，我想跟你打听一个人，你见过他吗？（拿出画像）" });
        tep_10106.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20513, npcSay = "见过，他的医术十分高明，很多人都对他有印象。" });
        tep_10106.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "那你知道他去了哪吗？" });
        tep_10106.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20513, npcSay = "年轻人，这位老人家前往的地方十分的危险，我不能就这么贸然的告诉你，以防你一时冲动做了傻事。" });
        tep_10106.doneBtn = "完成";
        tep_10106.notDoneBtn = "未完成";
        tep_10106.doOthers = "选择做别的";
        dicTask.Add(tep_10106.taskId.ToString(), tep_10106);

        ldbDefine.TASKNPC_SAY tep_10107 = new ldbDefine.TASKNPC_SAY();
        tep_10107.taskId = 10107;                                                                    //任务ID
        tep_10107.npcId = 20513;                                                                                //npcID
        // One line in each list, both from 20513, the same shape as 20000.
        tep_10107.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20513, npcSay = "阁下目前的实力貌似不足够。。" });
        tep_10107.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20513, npcSay = "很好，你现在已经具备了前往那里的实力。" });
        tep_10107.doneBtn = "完成";
        tep_10107.notDoneBtn = "未完成";
        tep_10107.doOthers = "选择做别的";
        dicTask.Add(tep_10107.taskId.ToString(), tep_10107);

        ldbDefine.TASKNPC_SAY tep_10109 = new ldbDefine.TASKNPC_SAY();
        tep_10109.taskId = 10109;                                                                    //任务ID
        tep_10109.npcId = 20513;                                                                                //npcID
        tep_10109.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20513, npcSay = "你可有找到自己想找的人？" });
        tep_10109.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "镇妖塔里只有形形色色的精怪，想来医仙去那里也只是一时兴起吧，可真是让人头疼啊。" });
        // The six done lines go 20513, -1, 20513, 20513, -1, 20513, with two NPC lines in a row
        // here.
        tep_10109.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20513, npcSay = "镇妖塔囚禁着许多精怪，因为塔内有上古封印，灵气集结其中，这些精怪无法逃离此处。" });
        tep_10109.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20513, npcSay = "各色的妖魔汇聚塔内，也不失为一个历练的好地方，你若有空，也能多去里面闯闯，或许还能得到些奇珍异宝。" });
        tep_10109.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "我明白了，谢谢。" });
        tep_10109.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20513, npcSay = "你帮我找回包裹，那这张藏宝图就送给你吧，我是不知道这个藏宝图里有什么玄机。是奇遇还是空欢喜一场，全凭你自己打算吧。" });
        tep_10109.doneBtn = "完成";
        tep_10109.notDoneBtn = "未完成";
        tep_10109.doOthers = "选择做别的";
        dicTask.Add(tep_10109.taskId.ToString(), tep_10109);

        ldbDefine.TASKNPC_SAY tep_10111 = new ldbDefine.TASKNPC_SAY();
        tep_10111.taskId = 10111;                                                                    //任务ID
        tep_10111.npcId = 20513;                                                                                //npcID
        // Both done lines come from 20513, and the not-done list is empty.
        tep_10111.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20513, npcSay = "少侠的运气可真不错，头一次挖宝就能挖出好东西来。" });
        tep_10111.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20513, npcSay = "镇上的人都很认可少侠的实力，我这里有很多任务可否托付给少侠，当然肯定少不了你丰厚奖励。" });
        tep_10111.doneBtn = "完成";
        tep_10111.notDoneBtn = "未完成";
        tep_10111.doOthers = "选择做别的";
        dicTask.Add(tep_10111.taskId.ToString(), tep_10111);

        ldbDefine.TASKNPC_SAY tep_10112 = new ldbDefine.TASKNPC_SAY();
        tep_10112.taskId = 10112;                                                                    //任务ID
        tep_10112.npcId = 20512;                                                                                //npcID
        // 20512 is this task's NPC. Its five done lines alternate, starting and ending with 20512.
        tep_10112.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20512, npcSay = "哎哟我的老身骨，再拖下去真是如何是好，" });
        tep_10112.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "老妇人何事惆怅不已" });
        tep_10112.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20512, npcSay = "老妇我腿脚不便，想用昆仑山的宝玉研磨后做药引，配以1级药材，可惜委托放到镇里告示也迟迟没有人接，可否直接托付给少侠呢。" });
        tep_10112.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "当然可以。" });
        tep_10112.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20512, npcSay = "这个体质药少侠拿去强身壮骨，好找我的材料。" });
        tep_10112.doneBtn = "完成";
        tep_10112.notDoneBtn = "未完成";
        tep_10112.doOthers = "选择做别的";
        dicTask.Add(tep_10112.taskId.ToString(), tep_10112);

        ldbDefine.TASKNPC_SAY tep_10114 = new ldbDefine.TASKNPC_SAY();
        tep_10114.taskId = 10114;                                                                    //任务ID
        tep_10114.npcId = 20512;                                                                                //npcID
        // The open state has one 20512 line. The done list starts with the player and goes -1,
        // 20512, -1. 10122 has an almost identical not-done text, stored as a separate string.
        tep_10114.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20512, npcSay = "荒原韧性就在仑者之林深处。" });
        tep_10114.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "这1级药材该去哪里采得呢，" });
        tep_10114.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20512, npcSay = "少侠是从延喜村过来的吧，不妨去问问住在延喜村的午初。" });
        tep_10114.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "我这就动身回去。" });
        tep_10114.doneBtn = "完成";
        tep_10114.notDoneBtn = "未完成";
        tep_10114.doOthers = "选择做别的";
        dicTask.Add(tep_10114.taskId.ToString(), tep_10114);

        ldbDefine.TASKNPC_SAY tep_10115 = new ldbDefine.TASKNPC_SAY();
        tep_10115.taskId = 10115;                                                                    //任务ID
        tep_10115.npcId = 20502;                                                                                //npcID
        // Four done lines alternate between 20502 and -1, starting with the NPC.
        tep_10115.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "许久不见，少侠终于回来了。" });
        tep_10115.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "午初，午初，黎武城的丑婆婆托付我做1级药材，这该去哪里采得呢。" });
        tep_10115.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "哦？这在家园里就可以采集了，采集的时候是不能做其他事情的呢。" });
        tep_10115.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "原来如此。" });
        tep_10115.doneBtn = "完成";
        tep_10115.notDoneBtn = "未完成";
        tep_10115.doOthers = "选择做别的";
        dicTask.Add(tep_10115.taskId.ToString(), tep_10115);

        ldbDefine.TASKNPC_SAY tep_10117 = new ldbDefine.TASKNPC_SAY();
        tep_10117.taskId = 10117;                                                                    //任务ID
        tep_10117.npcId = 20502;                                                                                //npcID
        // Two done lines, both from 20502. The number in the text is literal and is not checked
        // against any recipe.
        tep_10117.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "1级药材需要采集10个右行草才可合成一个。" });
        tep_10117.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "当然除了采集，挖矿,打猎也能获得各种各样的材料呢。" });
        tep_10117.doneBtn = "完成";
        tep_10117.notDoneBtn = "未完成";
        tep_10117.doOthers = "选择做别的";
        dicTask.Add(tep_10117.taskId.ToString(), tep_10117);

        ldbDefine.TASKNPC_SAY tep_10118 = new ldbDefine.TASKNPC_SAY();
        tep_10118.taskId = 10118;                                                                    //任务ID
        tep_10118.npcId = 20512;                                                                                //npcID
        // One line in each list, both from 20512.
        tep_10118.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20512, npcSay = "这就差1级药材了。" });
        tep_10118.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20512, npcSay = "感谢少侠，这海兽皮革少侠拿去做身装备好了。" });
        tep_10118.doneBtn = "完成";
        tep_10118.notDoneBtn = "未完成";
        tep_10118.doOthers = "选择做别的";
        dicTask.Add(tep_10118.taskId.ToString(), tep_10118);

        ldbDefine.TASKNPC_SAY tep_10119 = new ldbDefine.TASKNPC_SAY();
        tep_10119.taskId = 10119;                                                                    //任务ID
        tep_10119.npcId = 20516;                                                                                //npcID
        // 20516 is this task's NPC. Its three done lines go 20516, player, 20516.
        tep_10119.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20516, npcSay = "现在精怪肆乱，瘟疫四起，需要各界得力猛将。" });
        tep_10119.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "在下愿意前往。" });
        tep_10119.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20516, npcSay = "少侠一身强力的装备都没有，怎么可能有实力除妖，有本事去仑者之林收集5个被遗弃的信物。" });
        tep_10119.doneBtn = "完成";
        tep_10119.notDoneBtn = "未完成";
        tep_10119.doOthers = "选择做别的";
        dicTask.Add(tep_10119.taskId.ToString(), tep_10119);

        ldbDefine.TASKNPC_SAY tep_10120 = new ldbDefine.TASKNPC_SAY();
        tep_10120.taskId = 10120;                                                                    //任务ID
        tep_10120.npcId = 20516;                                                                                //npcID
        // One 20516 line for the open state, then two done lines, 20516 and the player.
        tep_10120.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20516, npcSay = "被遗弃的信物就在仑者之林处。" });
        tep_10120.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20516, npcSay = "少侠的实力不错，这个先遣部队专用的腰带的打造券少侠拿去好了。" });
        tep_10120.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "要打造这腰带还需要海兽皮革，再问问丑婆婆有没有更多的皮革吧。" });
        tep_10120.doneBtn = "完成";
        tep_10120.notDoneBtn = "未完成";
        tep_10120.doOthers = "选择做别的";
        dicTask.Add(tep_10120.taskId.ToString(), tep_10120);

        ldbDefine.TASKNPC_SAY tep_10121 = new ldbDefine.TASKNPC_SAY();
        tep_10121.taskId = 10121;                                                                    //任务ID
        tep_10121.npcId = 20512;                                                                                //npcID
        // The player opens and 20512 answers, giving two done lines and nothing for the open
        // state.
        tep_10121.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "婆婆还有海兽皮革么？" });
        tep_10121.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20512, npcSay = "少侠你去仑者之林搜集6个护身泥甲跟我一换。" });
        tep_10121.doneBtn = "完成";
        tep_10121.notDoneBtn = "未完成";
        tep_10121.doOthers = "选择做别的";
        dicTask.Add(tep_10121.taskId.ToString(), tep_10121);

        ldbDefine.TASKNPC_SAY tep_10122 = new ldbDefine.TASKNPC_SAY();
        tep_10122.taskId = 10122;                                                                    //任务ID
        tep_10122.npcId = 20512;                                                                                //npcID
        // One line in each list, both from 20512. The not-done text is close to, but not the same
        // as, the one in 10114.
        tep_10122.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20512, npcSay = "荒原韧性就在仑者之林处。" });
        tep_10122.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20512, npcSay = "给你皮毛" });
        tep_10122.doneBtn = "完成";
        tep_10122.notDoneBtn = "未完成";
        tep_10122.doOthers = "选择做别的";
        dicTask.Add(tep_10122.taskId.ToString(), tep_10122);

        ldbDefine.TASKNPC_SAY tep_10123 = new ldbDefine.TASKNPC_SAY();
        tep_10123.taskId = 10123;                                                                    //任务ID
        tep_10123.npcId = 20516;                                                                                //npcID
        // A single done line from 20516, with an empty not-done list.
        tep_10123.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20516, npcSay = "除妖行动，宠物是很重要的，让午初教你。" });

        tep_10123.doneBtn = "完成";
        tep_10123.notDoneBtn = "未完成";
        tep_10123.doOthers = "选择做别的";
        dicTask.Add(tep_10123.taskId.ToString(), tep_10123);

        ldbDefine.TASKNPC_SAY tep_10124 = new ldbDefine.TASKNPC_SAY();
        tep_10124.taskId = 10124;                                                                    //任务ID
        tep_10124.npcId = 20502;                                                                                //npcID
        // A single done line from 20502. The mixed ASCII and full-width punctuation is kept as
        // written.
        tep_10124.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "宠物的实战很重要，实战次数越高，能力越强，不过每种宠物都有不同的实战的上限.和其他队友一起战斗实战增加的会更快" });

        tep_10124.doneBtn = "完成";
        tep_10124.notDoneBtn = "未完成";
        tep_10124.doOthers = "选择做别的";
        dicTask.Add(tep_10124.taskId.ToString(), tep_10124);

        ldbDefine.TASKNPC_SAY tep_10125 = new ldbDefine.TASKNPC_SAY();
        tep_10125.taskId = 10125;                                                                    //任务ID
        tep_10125.npcId = 20516;                                                                                //npcID
        // A single done line from 20516, with no not-done text.
        tep_10125.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20516, npcSay = "在这里登记找队友一起组队副本.完成一次组队副本消灭虾兵。" });

        tep_10125.doneBtn = "完成";
        tep_10125.notDoneBtn = "未完成";
        tep_10125.doOthers = "选择做别的";
        dicTask.Add(tep_10125.taskId.ToString(), tep_10125);

        ldbDefine.TASKNPC_SAY tep_10127 = new ldbDefine.TASKNPC_SAY();
        tep_10127.taskId = 10127;                                                                    //任务ID
        tep_10127.npcId = 20516;                                                                                //npcID
        // A single done line from 20516, ending in an ASCII full stop.
        tep_10127.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20516, npcSay = "收集一个春神之触,组队副本里BOSS每一段时间都会出现，你去组队去消灭打就可以得到." });

        tep_10127.doneBtn = "完成";
        tep_10127.notDoneBtn = "未完成";
        tep_10127.doOthers = "选择做别的";
        dicTask.Add(tep_10127.taskId.ToString(), tep_10127);

        ldbDefine.TASKNPC_SAY tep_10128 = new ldbDefine.TASKNPC_SAY();
        tep_10128.taskId = 10128;                                                                    //任务ID
        tep_10128.npcId = 20516;                                                                                //npcID
        // A single done line from 20516, with nothing for the open state.
        tep_10128.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20516, npcSay = "我要的春神之触已经拿到了，你去给李大闯说下吧。" });

        tep_10128.doneBtn = "完成";
        tep_10128.notDoneBtn = "未完成";
        tep_10128.doOthers = "选择做别的";
        dicTask.Add(tep_10128.taskId.ToString(), tep_10128);

        ldbDefine.TASKNPC_SAY tep_10129 = new ldbDefine.TASKNPC_SAY();
        tep_10129.taskId = 10129;                                                                    //任务ID
        tep_10129.npcId = 20513;                                                                                //npcID
        // Two done lines, 20513 and then the player.
        tep_10129.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20513, npcSay = "非常感谢，这个鞋子打造券你拿去吧" });
        tep_10129.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "这再打造再去丑婆婆去要皮革有些不妥，以后自己打猎合成好了。" });

        tep_10129.doneBtn = "完成";
        tep_10129.notDoneBtn = "未完成";
        tep_10129.doOthers = "选择做别的";
        dicTask.Add(tep_10129.taskId.ToString(), tep_10129);

        ldbDefine.TASKNPC_SAY tep_10130 = new ldbDefine.TASKNPC_SAY();
        tep_10130.taskId = 10130;                                                                    //任务ID
        tep_10130.npcId = 20502;                                                                                //npcID
        // A single done line from 20502, with no not-done line.
        tep_10130.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "我已经知道了瘟疫的真相，一定是皮皮蛇搞的鬼。" });

        tep_10130.doneBtn = "完成";
        tep_10130.notDoneBtn = "未完成";
        tep_10130.doOthers = "选择做别的";
        dicTask.Add(tep_10130.taskId.ToString(), tep_10130);

        ldbDefine.TASKNPC_SAY tep_10131 = new ldbDefine.TASKNPC_SAY();
        tep_10131.taskId = 10131;                                                                    //任务ID
        tep_10131.npcId = 20028;                                                                                //npcID
        // Eighteen not-done lines alternate between 20028 and -1, nine each, with the NPC first
        // and the player last.
        tep_10131.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20028, npcSay = "你这个，你这个愚昧的人类，你根本不知道你毁了我多少心血。我的蛊，我练了这么久的蛊，就这么没了。你要赔我！" });
        tep_10131.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "真是白长这么凶残的体型啊，你是小孩子吗？我都说了我只想过去，你硬拦着我。" });
        tep_10131.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20028, npcSay = "哼，愚蠢的人类，我可是好心帮你，你从刚刚开始就说你要去浮玉之木是不是？" });
        tep_10131.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "是又如何？" });
        tep_10131.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20028, npcSay = "你就不奇怪，为什么那个地方，不叫浮玉之海，浮玉之山，却要叫么一个不似地名的浮玉之木？" });
        tep_10131.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "这？" });
        tep_10131.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20028, npcSay = "因为冥域根本没有那样的地方，那就是一块会自己漂移的木头，之前自己晃晃悠悠的飘冥域去了。" });
        tep_10131.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "怎么会，那岂不是……" });
        tep_10131.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20028, npcSay = "没错，就算你到了那所谓的冥域，你也没办法找到浮玉之木。" });
        tep_10131.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "这可怎么办。" });
        tep_10131.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20028, npcSay = "你若真想找浮玉之木，也不是没办法。" });
        tep_10131.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "怎么找？" });
        tep_10131.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20028, npcSay = "我为什么要告诉你，你这个坏人，擅闯了我的领地，你还打坏了我的蛊！我不杀你就不错了，你还指望我来帮你吗？" });
        tep_10131.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "还记着呢。好吧，我虽然打坏了你的蛊，不过，我也可以给你一点其他的东西，仑者之林奇珍异草无数。但是有一样东西，你肯定没见过。" });
        tep_10131.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20028, npcSay = "什么东西" });
        tep_10131.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "鬼臼，你可见过。" });
        tep_10131.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20028, npcSay = "我听过这个，却从未见过，你要是能带来，我就告诉你，如何去寻浮玉之木。" });
        tep_10131.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "成交。" });
        tep_10131.doneBtn = "完成";
        // This is a battle task, so its not-done button reads "开战".
        tep_10131.notDoneBtn = "开战";
        tep_10131.doOthers = "选择做别的";
        dicTask.Add(tep_10131.taskId.ToString(), tep_10131);

        ldbDefine.TASKNPC_SAY tep_10132 = new ldbDefine.TASKNPC_SAY();
        tep_10132.taskId = 10132;                                                                    //任务ID
        tep_10132.npcId = 20502;                                                                                //npcID
        // A single done line from 20502, with an empty not-done list.
        tep_10132.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "现在还需要消灭帝江，你去问问黎武城的士兵。" });

        tep_10132.doneBtn = "完成";
        tep_10132.notDoneBtn = "未完成";
        tep_10132.doOthers = "选择做别的";
        dicTask.Add(tep_10132.taskId.ToString(), tep_10132);

        ldbDefine.TASKNPC_SAY tep_10133 = new ldbDefine.TASKNPC_SAY();
        tep_10133.taskId = 10133;                                                                    //任务ID
        tep_10133.npcId = 20516;                                                                                //npcID
        // A single done line from 20516, with nothing for the open state.
        tep_10133.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20516, npcSay = "消灭帝江必须用到强力的装备，去铁匠那里进行装备品质提升吧。" });

        tep_10133.doneBtn = "完成";
        tep_10133.notDoneBtn = "未完成";
        tep_10133.doOthers = "选择做别的";
        dicTask.Add(tep_10133.taskId.ToString(), tep_10133);

        ldbDefine.TASKNPC_SAY tep_10134 = new ldbDefine.TASKNPC_SAY();
        tep_10134.taskId = 10134;                                                                    //任务ID
        tep_10134.npcId = 20022;                                                                                //npcID
        // Both the entry's npcId and the line's speaker are 20022.
        tep_10134.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20022, npcSay = "我是帝江" });

        tep_10134.doneBtn = "完成";
        // This is a battle task with a single not-done line, so its not-done button reads "开战".
        tep_10134.notDoneBtn = "开战";
        tep_10134.doOthers = "选择做别的";
        dicTask.Add(tep_10134.taskId.ToString(), tep_10134);

        ldbDefine.TASKNPC_SAY tep_10135 = new ldbDefine.TASKNPC_SAY();
        tep_10135.taskId = 10135;                                                                    //任务ID
        tep_10135.npcId = 20516;                                                                                //npcID
        // Both done lines come from 20516 and start with the same words, but each is its own
        // string, so editing one does not change the other.
        tep_10135.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20516, npcSay = "消灭了帝江呢，给你这个强力的吸附石好了。" });
        tep_10135.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20516, npcSay = "消灭了帝江呢，午初想让你带上身经百战的宠物过去。" });
        tep_10135.doneBtn = "完成";
        tep_10135.notDoneBtn = "未完成";
        tep_10135.doOthers = "选择做别的";
        dicTask.Add(tep_10135.taskId.ToString(), tep_10135);
        
        ldbDefine.TASKNPC_SAY tep_10137 = new ldbDefine.TASKNPC_SAY();
        tep_10137.taskId = 10137;                                                                    //任务ID
        tep_10137.npcId = 20502;                                                                                //npcID
        // One line in each list, both from 20502. The number in the not-done text is literal.
        tep_10137.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "你的宠物需要出战场次达到100场才可以继续下去。" });
        tep_10137.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "第二章任务结束" });

        tep_10137.doneBtn = "完成";
        tep_10137.notDoneBtn = "未完成";
        tep_10137.doOthers = "选择做别的";
        dicTask.Add(tep_10137.taskId.ToString(), tep_10137);

        ldbDefine.TASKNPC_SAY tep_10201 = new ldbDefine.TASKNPC_SAY();
        tep_10201.taskId = 10201;                                                                    //任务ID
        tep_10201.npcId = 20516;                                                                                //npcID
        // Two done lines, 20516 and then the player, with nothing for the open state.
        tep_10201.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20516, npcSay = "麻烦收集 《修兵机要·人》 1个,这个东西很重要，是提升特殊武器需要的材料，只有分解特殊武器才可以得到，你可以去问问暖玉。" });
        tep_10201.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解。" });

        tep_10201.doneBtn = "完成";
        tep_10201.notDoneBtn = "未完成";
        tep_10201.doOthers = "选择做别的";
        dicTask.Add(tep_10201.taskId.ToString(), tep_10201);

        ldbDefine.TASKNPC_SAY tep_10202 = new ldbDefine.TASKNPC_SAY();
        tep_10202.taskId = 10202;                                                                    //任务ID
        tep_10202.npcId = 20514;                                                                                //npcID
        // Two done lines, 20514 and then the player. Here the player's reply has no full stop,
        // unlike most others, and strings keep their punctuation as typed.
        tep_10202.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20514, npcSay = "我这边拍卖行可能会有，但是也是别人在这里寄卖的，价格可能很高,你可以购买别人寄卖的东西,或者去问问负责强化武器的张铁匠。" });
        tep_10202.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解" });

        tep_10202.doneBtn = "完成";
        tep_10202.notDoneBtn = "未完成";
        tep_10202.doOthers = "选择做别的";
        dicTask.Add(tep_10202.taskId.ToString(), tep_10202);

        ldbDefine.TASKNPC_SAY tep_10203 = new ldbDefine.TASKNPC_SAY();
        tep_10203.taskId = 10203;                                                                    //任务ID
        tep_10203.npcId = 20511;                                                                                //npcID
        // Two done lines, 20511 and then the player.
        tep_10203.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20511, npcSay = "我这里确实有武器强化券，但是你得收集一个虾兵精魄来换。" });
        tep_10203.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解。" });

        tep_10203.doneBtn = "完成";
        tep_10203.notDoneBtn = "未完成";
        tep_10203.doOthers = "选择做别的";
        dicTask.Add(tep_10203.taskId.ToString(), tep_10203);

        ldbDefine.TASKNPC_SAY tep_10204 = new ldbDefine.TASKNPC_SAY();
        tep_10204.taskId = 10204;                                                                    //任务ID
        tep_10204.npcId = 20511;                                                                                //npcID
        // One 20511 line for the open state, then 20511 and the player once done.
        tep_10204.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20511, npcSay = "我的虾兵精魄可以去午初那里放生宠物得到。" });
        tep_10204.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20511, npcSay = "好的给你武器强化券《修兵机要·人》，你拿给士兵去看看吧。" });
        tep_10204.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解。" });

        tep_10204.doneBtn = "完成";
        tep_10204.notDoneBtn = "未完成";
        tep_10204.doOthers = "选择做别的";
        dicTask.Add(tep_10204.taskId.ToString(), tep_10204);

        ldbDefine.TASKNPC_SAY tep_10205 = new ldbDefine.TASKNPC_SAY();
        tep_10205.taskId = 10205;                                                                    //任务ID
        tep_10205.npcId = 20516;                                                                                //npcID
        // One 20516 line while open. Once done, two 20516 lines in a row and then the player's
        // reply.
        tep_10205.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20516, npcSay = "张铁匠说好给我的《修兵机要·人》，你拿来了么。" });
        tep_10205.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20516, npcSay = "很好不错，但是。。。" });
        tep_10205.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20516, npcSay = "再快去收集3个苍绿林间之心，会给你不错的报酬的。" });
        tep_10205.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解。" });

        tep_10205.doneBtn = "完成";
        tep_10205.notDoneBtn = "未完成";
        tep_10205.doOthers = "选择做别的";
        dicTask.Add(tep_10205.taskId.ToString(), tep_10205);

        ldbDefine.TASKNPC_SAY tep_10206 = new ldbDefine.TASKNPC_SAY();
        tep_10206.taskId = 10206;                                                                    //任务ID
        tep_10206.npcId = 20516;                                                                                //npcID
        // One 20516 line while open, then 20516 and the player once done.
        tep_10206.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20516, npcSay = "快去浮玉之木收集3个苍绿林间之心。" });
        tep_10206.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20516, npcSay = "收集到了么，不错呢。给你武器打造券，去打造一把武器吧。" });
        tep_10206.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解。" });

        tep_10206.doneBtn = "完成";
        tep_10206.notDoneBtn = "未完成";
        tep_10206.doOthers = "选择做别的";
        dicTask.Add(tep_10206.taskId.ToString(), tep_10206);

        ldbDefine.TASKNPC_SAY tep_10207 = new ldbDefine.TASKNPC_SAY();
        tep_10207.taskId = 10207;                                                                    //任务ID
        tep_10207.npcId = 20511;                                                                                //npcID
        // Two done lines, 20511 and then the player, with nothing for the open state.
        tep_10207.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20511, npcSay = "打造是没问题的，但是材料要收集一些才能打造。" });
        tep_10207.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解。" });

        tep_10207.doneBtn = "完成";
        tep_10207.notDoneBtn = "未完成";
        tep_10207.doOthers = "选择做别的";
        dicTask.Add(tep_10207.taskId.ToString(), tep_10207);

        ldbDefine.TASKNPC_SAY tep_10208 = new ldbDefine.TASKNPC_SAY();
        tep_10208.taskId = 10208;                                                                    //任务ID
        tep_10208.npcId = 20511;                                                                                //npcID
        // One 20511 line while open. The number in it is only text, not a checked requirement.
        tep_10208.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20511, npcSay = "需要6个薄红锌呢。" });
        tep_10208.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20511, npcSay = "收集到了么，不错呢，来打造一把武器吧。" });
        tep_10208.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解。" });

        tep_10208.doneBtn = "完成";
        tep_10208.notDoneBtn = "未完成";
        tep_10208.doOthers = "选择做别的";
        dicTask.Add(tep_10208.taskId.ToString(), tep_10208);

        ldbDefine.TASKNPC_SAY tep_10211 = new ldbDefine.TASKNPC_SAY();
        tep_10211.taskId = 10211;                                                                    //任务ID
        tep_10211.npcId = 20511;                                                                                //npcID
        // Two done lines, 20511 and then the player.
        tep_10211.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20511, npcSay = "你还可以强化武器的，试试问问士兵有没有《修兵机要·人》。" });
        tep_10211.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解。" });

        tep_10211.doneBtn = "完成";
        tep_10211.notDoneBtn = "未完成";
        tep_10211.doOthers = "选择做别的";
        dicTask.Add(tep_10211.taskId.ToString(), tep_10211);

        ldbDefine.TASKNPC_SAY tep_10212 = new ldbDefine.TASKNPC_SAY();
        tep_10212.taskId = 10212;                                                                    //任务ID
        tep_10212.npcId = 20516;                                                                                //npcID
        // Two done lines, 20516 and then the player, with no not-done line.
        tep_10212.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20516, npcSay = "你终于有好武器了，但我的《修兵机要·人》已经给了有钱爷爷了。你去问问他是否可以给你。" });
        tep_10212.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解。" });

        tep_10212.doneBtn = "完成";
        tep_10212.notDoneBtn = "未完成";
        tep_10212.doOthers = "选择做别的";
        dicTask.Add(tep_10212.taskId.ToString(), tep_10212);

        ldbDefine.TASKNPC_SAY tep_10213 = new ldbDefine.TASKNPC_SAY();
        tep_10213.taskId = 10213;                                                                    //任务ID
        tep_10213.npcId = 20501;                                                                                //npcID
        // The entry's NPC is 20501, but the player speaks first, so the done lines go -1, 20501,
        // -1.
        tep_10213.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "你好有钱爷爷，你能把你的《修兵机要·人》给我么。" });
        tep_10213.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20501, npcSay = "原来是你啊，原来你也需要《修兵机要·人》,可以给你，但是你得收集4个竹之花。" });
        tep_10213.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解。" });

        tep_10213.doneBtn = "完成";
        tep_10213.notDoneBtn = "未完成";
        tep_10213.doOthers = "选择做别的";
        dicTask.Add(tep_10213.taskId.ToString(), tep_10213);

        ldbDefine.TASKNPC_SAY tep_10214 = new ldbDefine.TASKNPC_SAY();
        tep_10214.taskId = 10214;                                                                    //任务ID
        tep_10214.npcId = 20501;                                                                                //npcID
        // One 20501 line while open, then 20501 and the player once done.
        tep_10214.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20501, npcSay = "小伙子竹之花收集齐了嘛。" });
        tep_10214.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20501, npcSay = "给你《修兵机要·人》" });
        tep_10214.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解。" });

        tep_10214.doneBtn = "完成";
        tep_10214.notDoneBtn = "未完成";
        tep_10214.doOthers = "选择做别的";
        dicTask.Add(tep_10214.taskId.ToString(), tep_10214);

        ldbDefine.TASKNPC_SAY tep_10216 = new ldbDefine.TASKNPC_SAY();
        tep_10216.taskId = 10216;                                                                    //任务ID
        tep_10216.npcId = 20516;                                                                                //npcID
        // Two done lines, 20516 and then the player, with nothing for the open state.
        tep_10216.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20516, npcSay = "虽然强化了，但还不是最好，你可以强化到满级，会有意想不到的效果.再问问有钱爷爷是否可以再给你2张《修兵机要·人》" });
        tep_10216.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解。" });

        tep_10216.doneBtn = "完成";
        tep_10216.notDoneBtn = "未完成";
        tep_10216.doOthers = "选择做别的";
        dicTask.Add(tep_10216.taskId.ToString(), tep_10216);

        ldbDefine.TASKNPC_SAY tep_10217 = new ldbDefine.TASKNPC_SAY();
        tep_10217.taskId = 10217;                                                                    //任务ID
        tep_10217.npcId = 20501;                                                                                //npcID
        // Two done lines, 20501 and then the player, with no not-done line.
        tep_10217.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20501, npcSay = "我这没有更多的武器属性强化券了，你去暖玉那里买吧。" });
        tep_10217.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解。" });

        tep_10217.doneBtn = "完成";
        tep_10217.notDoneBtn = "未完成";
        tep_10217.doOthers = "选择做别的";

        dicTask.Add(tep_10217.taskId.ToString(), tep_10217);

        ldbDefine.TASKNPC_SAY tep_10218 = new ldbDefine.TASKNPC_SAY();
        tep_10218.taskId = 10218;                                                                    //任务ID
        tep_10218.npcId = 20514;                                                                                //npcID
        // The four done lines go 20514, -1, 20514, 20514. The amounts in the text are only words
        // and are not tied to any price.
        tep_10218.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20514, npcSay = "刚好有人有多余的想寄卖.你买吗? 可以便宜点给你哦，10万钱币可以买2张" });
        tep_10218.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解。" });
        tep_10218.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20514, npcSay = "你竟然真的要买啊，开玩笑的，你去帮忙收集一个春意盎然之羽就给你了。" });
        tep_10218.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20514, npcSay = "没钱的话也没关系的，你去收集一个春意盎然之羽就给你了。" });

        tep_10218.doneBtn = "完成";
        tep_10218.notDoneBtn = "未完成";
        tep_10218.doOthers = "选择做别的";
        dicTask.Add(tep_10218.taskId.ToString(), tep_10218);

        ldbDefine.TASKNPC_SAY tep_10219 = new ldbDefine.TASKNPC_SAY();
        tep_10219.taskId = 10219;                                                                    //任务ID
        tep_10219.npcId = 20514;                                                                                //npcID
        // One 20514 line while open, then 20514 and the player once done.
        tep_10219.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20514, npcSay = "春意盎然之羽在帝江那里。" });
        tep_10219.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20514, npcSay = "这武器属性强化券就给你了。拿去强化武器吧。" });
        tep_10219.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解。" });

        tep_10219.doneBtn = "完成";
        tep_10219.notDoneBtn = "未完成";
        tep_10219.doOthers = "选择做别的";
        dicTask.Add(tep_10219.taskId.ToString(), tep_10219);

        ldbDefine.TASKNPC_SAY tep_10222 = new ldbDefine.TASKNPC_SAY();
        tep_10222.taskId = 10222;                                                                    //任务ID
        tep_10222.npcId = 20516;                                                                                //npcID
        // Two done lines, 20516 and then the player, with an empty not-done list.
        tep_10222.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20516, npcSay = "有了不错的武器不妨去试试效果吧，顺便帮我去浮玉之木找5个明亮蚕茧吧。" });
        tep_10222.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解。" });

        tep_10222.doneBtn = "完成";
        tep_10222.notDoneBtn = "未完成";
        tep_10222.doOthers = "选择做别的";
        dicTask.Add(tep_10222.taskId.ToString(), tep_10222);

        ldbDefine.TASKNPC_SAY tep_10223 = new ldbDefine.TASKNPC_SAY();
        tep_10223.taskId = 10223;                                                                    //任务ID
        tep_10223.npcId = 20516;                                                                                //npcID
        // Two not-done lines, 20516 and then the player. Once done, there is a single 20516 line
        // with no reply.
        tep_10223.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20516, npcSay = "怎么样试用强力的武器的同时，没有忘记我的明亮蚕茧吧。" });
        tep_10223.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "稍安勿躁。" });
        tep_10223.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20516, npcSay = "不错，确实厉害。告诉午初让她尝尝你得厉害吧。计划下一步怎么做。" });

        tep_10223.doneBtn = "完成";
        tep_10223.notDoneBtn = "未完成";
        tep_10223.doOthers = "选择做别的";
        dicTask.Add(tep_10223.taskId.ToString(), tep_10223);

        ldbDefine.TASKNPC_SAY tep_10224 = new ldbDefine.TASKNPC_SAY();
        tep_10224.taskId = 10224;                                                                    //任务ID
        tep_10224.npcId = 20502;                                                                                //npcID
        // Two done lines, 20502 and then the player.
        tep_10224.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "追上本小姐的实力还早呢，不妨把衣服的品质提高一下。" });
        tep_10224.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解。" });

        tep_10224.doneBtn = "完成";
        tep_10224.notDoneBtn = "未完成";
        tep_10224.doOthers = "选择做别的";
        dicTask.Add(tep_10224.taskId.ToString(), tep_10224);

        ldbDefine.TASKNPC_SAY tep_10226 = new ldbDefine.TASKNPC_SAY();
        tep_10226.taskId = 10226;                                                                    //任务ID
        tep_10226.npcId = 20502;                                                                                //npcID
        // Two done lines, 20502 and then the player, with nothing for the open state.
        tep_10226.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "强化好了衣服？追上本小姐的实力还早呢，不妨再把武器的品质提高一下。" });
        tep_10226.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解。" });

        tep_10226.doneBtn = "完成";
        tep_10226.notDoneBtn = "未完成";
        tep_10226.doOthers = "选择做别的";
        dicTask.Add(tep_10226.taskId.ToString(), tep_10226);

        ldbDefine.TASKNPC_SAY tep_10228 = new ldbDefine.TASKNPC_SAY();
        tep_10228.taskId = 10228;                                                                    //任务ID
        tep_10228.npcId = 20502;                                                                                //npcID
        // Two done lines, 20502 and then the player.
        tep_10228.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "不错强化了这么多，是去可以挑战一下浮玉之木的日白了。" });
        tep_10228.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解。" });

        tep_10228.doneBtn = "完成";
        tep_10228.notDoneBtn = "未完成";
        tep_10228.doOthers = "选择做别的";
        dicTask.Add(tep_10228.taskId.ToString(), tep_10228);

        ldbDefine.TASKNPC_SAY tep_10230 = new ldbDefine.TASKNPC_SAY();
        tep_10230.taskId = 10230;                                                                    //任务ID
        tep_10230.npcId = 20502;                                                                                //npcID
        // Two done lines, 20502 and then the player, with no not-done line.
        tep_10230.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "最强不是牛，而是白咎，去挑战它吧。" });
        tep_10230.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解。" });

        tep_10230.doneBtn = "完成";
        tep_10230.notDoneBtn = "未完成";
        tep_10230.doOthers = "选择做别的";
        dicTask.Add(tep_10230.taskId.ToString(), tep_10230);

        ldbDefine.TASKNPC_SAY tep_10232 = new ldbDefine.TASKNPC_SAY();
        tep_10232.taskId = 10232;                                                                    //任务ID
        tep_10232.npcId = 20502;                                                                                //npcID
        // Two done lines, 20502 and then the player.
        tep_10232.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "帮我把白咎的枝叶拿来吧" });
        tep_10232.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解。" });

        tep_10232.doneBtn = "完成";
        tep_10232.notDoneBtn = "未完成";
        tep_10232.doOthers = "选择做别的";
        dicTask.Add(tep_10232.taskId.ToString(), tep_10232);

        ldbDefine.TASKNPC_SAY tep_10233 = new ldbDefine.TASKNPC_SAY();
        tep_10233.taskId = 10233;                                                                    //任务ID
        tep_10233.npcId = 20502;                                                                                //npcID
        // One 20502 line while open, then 20502 and the player once done.
        tep_10233.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "白咎的枝叶拿到了么。" });
        tep_10233.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "不错有了白咎的枝叶我就可以嘿嘿嘿。" });
        // The same end-of-chapter text is spoken by -1 here and in 10237 and 10304, and each copy
        // is its own string.
        tep_10233.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "第三章剧情结束" });

        tep_10233.doneBtn = "完成";
        tep_10233.notDoneBtn = "未完成";
        tep_10233.doOthers = "选择做别的";
        dicTask.Add(tep_10233.taskId.ToString(), tep_10233);

        ldbDefine.TASKNPC_SAY tep_10235 = new ldbDefine.TASKNPC_SAY();
        tep_10235.taskId = 10235;                                                                    //任务ID
        tep_10235.npcId = 20502;                                                                                //npcID
        // Two done lines, 20502 and then the player, with lsNotDoneSay left empty.
        tep_10235.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "你要睡着了，马上进入梦境了哟。" });
        tep_10235.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "好，我要做宝可梦了。" });
        // Only doneBtn is set for 10235 and 10236. notDoneBtn and doOthers keep the TASKNPC_SAY
        // defaults, so the panel gets no not-done caption or alternate-choice caption from this
        // table for them.
        tep_10235.doneBtn = "完成";
        dicTask.Add(tep_10235.taskId.ToString(), tep_10235);

        ldbDefine.TASKNPC_SAY tep_10236 = new ldbDefine.TASKNPC_SAY();
        tep_10236.taskId = 10236;                                                                    //任务ID
        tep_10236.npcId = 20561;                                                                                //npcID
        // Every line in 10236 uses npcId -1, even though the entry's npcId is 20561.
        tep_10236.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "你就是我的前世么。" });
        tep_10236.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "是的，是我。" });
        tep_10236.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "我是你的前前前世。" });
        tep_10236.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "你有大麻烦了。" });
        // This is the last of the five lines, and because all of them carry -1, the speaker id
        // never changes within this task's dialogue.
        tep_10236.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "梦要醒了" });
        tep_10236.doneBtn = "完成";
        dicTask.Add(tep_10236.taskId.ToString(), tep_10236);

        ldbDefine.TASKNPC_SAY tep_10237 = new ldbDefine.TASKNPC_SAY();
        tep_10237.taskId = 10237;                                                                    //任务ID
        tep_10237.npcId = 20502;                                                                                //npcID
        // The entry's NPC is 20502, but the player speaks first and last, so the lines go -1,
        // 20502, -1.
        tep_10237.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "刚刚发生了什么事情？好像做了个奇怪的梦" });
        tep_10237.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "你不用太在意，以后会知道怎么回事的。" });
        tep_10237.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "第三章剧情结束" });

        tep_10237.doneBtn = "完成";
        tep_10237.notDoneBtn = "未完成";
        tep_10237.doOthers = "选择做别的";
        dicTask.Add(tep_10237.taskId.ToString(), tep_10237);

        ldbDefine.TASKNPC_SAY tep_10301 = new ldbDefine.TASKNPC_SAY();
        tep_10301.taskId = 10301;                                                                    //任务ID
        tep_10301.npcId = 20502;                                                                                //npcID
        // Two done lines, 20502 and then the player, with nothing for the open state.
        tep_10301.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "挑战一次竞技场，看看自己的实力在一个什么样的高度。" });
        tep_10301.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解。" });

        tep_10301.doneBtn = "完成";
        tep_10301.notDoneBtn = "未完成";
        tep_10301.doOthers = "选择做别的";
        dicTask.Add(tep_10301.taskId.ToString(), tep_10301);

        ldbDefine.TASKNPC_SAY tep_10303 = new ldbDefine.TASKNPC_SAY();
        tep_10303.taskId = 10303;                                                                    //任务ID
        tep_10303.npcId = 20502;                                                                                //npcID
        // Two done lines, 20502 and then the player.
        tep_10303.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "去收集天地霸气，当然我会给你好东西的。" });
        tep_10303.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解。" });

        tep_10303.doneBtn = "完成";
        tep_10303.notDoneBtn = "未完成";
        tep_10303.doOthers = "选择做别的";
        dicTask.Add(tep_10303.taskId.ToString(), tep_10303);

        ldbDefine.TASKNPC_SAY tep_10304 = new ldbDefine.TASKNPC_SAY();
        tep_10304.taskId = 10304;                                                                    //任务ID
        tep_10304.npcId = 20502;                                                                                //npcID
        // Two not-done lines, 20502 and then the player. Once done, 20502 speaks and then the
        // player gives the end-of-chapter line.
        tep_10304.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "日白的天地霸气你带来了么？" });
        tep_10304.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "马上取来" });
        tep_10304.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "不错有了天地霸气我就无敌了，给你打造券。" });
        tep_10304.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "第三章剧情结束" });

        tep_10304.doneBtn = "完成";
        tep_10304.notDoneBtn = "未完成";
        tep_10304.doOthers = "选择做别的";
        dicTask.Add(tep_10304.taskId.ToString(), tep_10304);

        ldbDefine.TASKNPC_SAY tep_10305 = new ldbDefine.TASKNPC_SAY();
        tep_10305.taskId = 10305;                                                                    //任务ID
        tep_10305.npcId = 20511;                                                                                //npcID
        // 20511 is this task's NPC. Its two done lines are 20511 and then the player.
        tep_10305.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20511, npcSay = "少侠要来打造什么嘛" });
        tep_10305.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "我要打造个项链带一下。" });

        tep_10305.doneBtn = "完成";
        tep_10305.notDoneBtn = "未完成";
        tep_10305.doOthers = "选择做别的";
        dicTask.Add(tep_10305.taskId.ToString(), tep_10305);

        ldbDefine.TASKNPC_SAY tep_10307 = new ldbDefine.TASKNPC_SAY();
        tep_10307.taskId = 10307;                                                                    //任务ID
        tep_10307.npcId = 20511;                                                                                //npcID
        // Two done lines, 20511 and then the player, with nothing for the open state.
        tep_10307.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20511, npcSay = "再给你一点皮毛，你可以来提升一下项链的品质。" });
        tep_10307.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解" });

        tep_10307.doneBtn = "完成";
        tep_10307.notDoneBtn = "未完成";
        tep_10307.doOthers = "选择做别的";
        dicTask.Add(tep_10307.taskId.ToString(), tep_10307);

        ldbDefine.TASKNPC_SAY tep_10308 = new ldbDefine.TASKNPC_SAY();
        tep_10308.taskId = 10308;                                                                    //任务ID
        tep_10308.npcId = 20502;                                                                                //npcID
        // Two done lines, 20502 and then the player.
        tep_10308.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "你再收集个宠物洗炼药水，我给你一个更强力的宠物宝宝。" });
        tep_10308.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解" });

        tep_10308.doneBtn = "完成";
        tep_10308.notDoneBtn = "未完成";
        tep_10308.doOthers = "选择做别的";
        dicTask.Add(tep_10308.taskId.ToString(), tep_10308);

        ldbDefine.TASKNPC_SAY tep_10309 = new ldbDefine.TASKNPC_SAY();
        tep_10309.taskId = 10309;                                                                    //任务ID
        tep_10309.npcId = 20502;                                                                                //npcID
        // One 20502 line while open, then 20502 and the player once done.
        tep_10309.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "洗炼药水打传送门boss就会得到了" });
        tep_10309.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "这个强力宠物宝宝就给你了，要好好照顾它。" });
        tep_10309.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解" });

        tep_10309.doneBtn = "完成";
        tep_10309.notDoneBtn = "未完成";
        tep_10309.doOthers = "选择做别的";
        dicTask.Add(tep_10309.taskId.ToString(), tep_10309);

        ldbDefine.TASKNPC_SAY tep_10311 = new ldbDefine.TASKNPC_SAY();
        tep_10311.taskId = 10311;                                                                    //任务ID
        tep_10311.npcId = 20502;                                                                                //npcID
        // Two done lines, 20502 and then the player, with no not-done line.
        tep_10311.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "孵化的宠物貌似能力不好呢，但是没关系，你可以洗炼它，刚刚的洗练药水现在就可以用了。" });
        tep_10311.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解。" });

        tep_10311.doneBtn = "完成";
        tep_10311.notDoneBtn = "未完成";
        tep_10311.doOthers = "选择做别的";
        dicTask.Add(tep_10311.taskId.ToString(), tep_10311);

        ldbDefine.TASKNPC_SAY tep_10313 = new ldbDefine.TASKNPC_SAY();
        tep_10313.taskId = 10313;                                                                    //任务ID
        tep_10313.npcId = 20502;                                                                                //npcID
        // Two done lines, 20502 and then the player. The count in the text is literal.
        tep_10313.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "是时候去羽碑收集4个鬼魅恐惧之心了" });
        tep_10313.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解" });

        tep_10313.doneBtn = "完成";
        tep_10313.notDoneBtn = "未完成";
        tep_10313.doOthers = "选择做别的";
        dicTask.Add(tep_10313.taskId.ToString(), tep_10313);

        ldbDefine.TASKNPC_SAY tep_10314 = new ldbDefine.TASKNPC_SAY();
        tep_10314.taskId = 10314;                                                                    //任务ID
        tep_10314.npcId = 20502;                                                                                //npcID
        // One 20502 line while open, then 20502 and the player once done.
        tep_10314.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "你鬼魅恐惧之心了在羽碑收集好了么。" });
        tep_10314.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "给你20级宠物的精魄，现在就试试宠物升星吧。" });
        tep_10314.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "谢谢" });
        tep_10314.doneBtn = "完成";
        tep_10314.notDoneBtn = "未完成";
        tep_10314.doOthers = "选择做别的";
        dicTask.Add(tep_10314.taskId.ToString(), tep_10314);

        ldbDefine.TASKNPC_SAY tep_10316 = new ldbDefine.TASKNPC_SAY();
        tep_10316.taskId = 10316;                                                                    //任务ID
        tep_10316.npcId = 20502;                                                                                //npcID
        // Two done lines, 20502 and then the player.
        tep_10316.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "有了高星宠物，再给宠物学个新的技能吧，我之前有一本技能书给了黎武城的士兵，你去问问看能不能搞到手吧。" });
        tep_10316.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解。" });

        tep_10316.doneBtn = "完成";
        tep_10316.notDoneBtn = "未完成";
        tep_10316.doOthers = "选择做别的";
        dicTask.Add(tep_10316.taskId.ToString(), tep_10316);

        ldbDefine.TASKNPC_SAY tep_10317 = new ldbDefine.TASKNPC_SAY();
        tep_10317.taskId = 10317;                                                                    //任务ID
        tep_10317.npcId = 20516;                                                                                //npcID
        // The entry's NPC is 20516, but the player opens, so the lines go -1, 20516, -1.
        tep_10317.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "士兵，午初给你的宠物技能书还在么？" });
        tep_10317.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20516, npcSay = "我已经放到暖玉那里寄卖了，想要的话就给你了，你先去问问暖玉吧。" });
        tep_10317.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解。" });

        tep_10317.doneBtn = "完成";
        tep_10317.notDoneBtn = "未完成";
        tep_10317.doOthers = "选择做别的";
        dicTask.Add(tep_10317.taskId.ToString(), tep_10317);

        ldbDefine.TASKNPC_SAY tep_10318 = new ldbDefine.TASKNPC_SAY();
        tep_10318.taskId = 10318;                                                                    //任务ID
        tep_10318.npcId = 20514;                                                                                //npcID
        // The entry's NPC is 20514, with the same three-line pattern of player, NPC, player.
        tep_10318.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "暖玉，士兵放到这里的技能书卖出去了么，士兵说把技能书给我了。" });
        tep_10318.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20514, npcSay = "还没有卖掉呢，那就送给你好了。" });
        tep_10318.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解，我这就拿回给午初。" });

        tep_10318.doneBtn = "完成";
        tep_10318.notDoneBtn = "未完成";
        tep_10318.doOthers = "选择做别的";
        dicTask.Add(tep_10318.taskId.ToString(), tep_10318);

        ldbDefine.TASKNPC_SAY tep_10319 = new ldbDefine.TASKNPC_SAY();
        tep_10319.taskId = 10319;                                                                    //任务ID
        tep_10319.npcId = 20502;                                                                                //npcID
        // Two done lines, 20502 and then the player.
        tep_10319.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "你拿到了啊，那么现在就来给宠物学习宠物技能吧。" });
        tep_10319.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解" });

        tep_10319.doneBtn = "完成";
        tep_10319.notDoneBtn = "未完成";
        tep_10319.doOthers = "选择做别的";
        dicTask.Add(tep_10319.taskId.ToString(), tep_10319);

        ldbDefine.TASKNPC_SAY tep_10321 = new ldbDefine.TASKNPC_SAY();
        tep_10321.taskId = 10321;                                                                    //任务ID
        tep_10321.npcId = 20502;                                                                                //npcID
        // Two done lines, 20502 and then the player, with nothing for the open state.
        tep_10321.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "有了技能的宠物就很厉害了，一定要好好培养他,试着去教训一下羽碑的女贼吧。" });
        tep_10321.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解。" });

        tep_10321.doneBtn = "完成";
        tep_10321.notDoneBtn = "未完成";
        tep_10321.doOthers = "选择做别的";
        dicTask.Add(tep_10321.taskId.ToString(), tep_10321);

        ldbDefine.TASKNPC_SAY tep_10323 = new ldbDefine.TASKNPC_SAY();
        tep_10323.taskId = 10323;                                                                    //任务ID
        tep_10323.npcId = 20502;                                                                                //npcID
        // Three done lines: 20502, then two player lines in a row.
        tep_10323.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "怎么样，宠物是不是很厉害。" });
        tep_10323.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "是的" });
        tep_10323.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "好了没啥事了去城里逛逛去了。" });
        tep_10323.doneBtn = "完成";
        tep_10323.notDoneBtn = "未完成";
        tep_10323.doOthers = "选择做别的";
        dicTask.Add(tep_10323.taskId.ToString(), tep_10323);

        ldbDefine.TASKNPC_SAY tep_10324 = new ldbDefine.TASKNPC_SAY();
        tep_10324.taskId = 10324;                                                                    //任务ID
        tep_10324.npcId = 20515;                                                                                //npcID
        // 20515 is this task's NPC. Its two done lines are 20515 and then the player.
        tep_10324.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20515, npcSay = "哎呀，客人丢了个边春滩藏宝图，啊少侠你帮忙找一下可好。" });
        tep_10324.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解" });

        tep_10324.doneBtn = "完成";
        tep_10324.notDoneBtn = "未完成";
        tep_10324.doOthers = "选择做别的";
        dicTask.Add(tep_10324.taskId.ToString(), tep_10324);

        ldbDefine.TASKNPC_SAY tep_10326 = new ldbDefine.TASKNPC_SAY();
        tep_10326.taskId = 10326;                                                                    //任务ID
        tep_10326.npcId = 20515;                                                                                //npcID
        // One 20515 line while open, then 20515 and the player once done.
        tep_10326.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20515, npcSay = "找到边春滩藏宝图了么。" });
        tep_10326.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20515, npcSay = "这好像不是客人掉落的藏宝图那一张，不过没关系，还是很感谢你。" });
        tep_10326.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解" });

        tep_10326.doneBtn = "完成";
        tep_10326.notDoneBtn = "未完成";
        tep_10326.doOthers = "选择做别的";
        dicTask.Add(tep_10326.taskId.ToString(), tep_10326);

        ldbDefine.TASKNPC_SAY tep_10327 = new ldbDefine.TASKNPC_SAY();
        tep_10327.taskId = 10327;                                                                    //任务ID
        tep_10327.npcId = 20502;                                                                                //npcID
        // Two done lines, 20502 and then the player. The level in the text is literal.
        tep_10327.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "你回来了，试着把等级提升到25级吧。" });
        tep_10327.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解" });

        tep_10327.doneBtn = "完成";
        tep_10327.notDoneBtn = "未完成";
        tep_10327.doOthers = "选择做别的";
        dicTask.Add(tep_10327.taskId.ToString(), tep_10327);

        ldbDefine.TASKNPC_SAY tep_10329 = new ldbDefine.TASKNPC_SAY();
        tep_10329.taskId = 10329;                                                                    //任务ID
        tep_10329.npcId = 20502;                                                                                //npcID
        // Two done lines, 20502 and then the player. The number in the text is not checked by
        // anything in this table.
        tep_10329.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "现在实力很强了，去挑战一下试炼吧，带着的宠物打试炼会增加出战场次5场哦。" });
        tep_10329.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解" });

        tep_10329.doneBtn = "完成";
        tep_10329.notDoneBtn = "未完成";
        tep_10329.doOthers = "选择做别的";
        dicTask.Add(tep_10329.taskId.ToString(), tep_10329);

        ldbDefine.TASKNPC_SAY tep_10331 = new ldbDefine.TASKNPC_SAY();
        tep_10331.taskId = 10331;                                                                    //任务ID
        tep_10331.npcId = 20502;                                                                                //npcID
        // Two done lines, 20502 and then the player.
        tep_10331.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "试炼的boss不是那么好打吧，但是打赢试炼的boss，会掉落阵法书，阵法对于自己的队伍提升有着很大的帮助，试着学习一本阵法书吧。" });
        tep_10331.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解" });

        tep_10331.doneBtn = "完成";
        tep_10331.notDoneBtn = "未完成";
        tep_10331.doOthers = "选择做别的";
        dicTask.Add(tep_10331.taskId.ToString(), tep_10331);

        ldbDefine.TASKNPC_SAY tep_10333 = new ldbDefine.TASKNPC_SAY();
        tep_10333.taskId = 10333;                                                                    //任务ID
        tep_10333.npcId = 20502;                                                                                //npcID
        // Two done lines, 20502 and then the player, with nothing for the open state.
        tep_10333.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "阵法是可以升级的，通过战斗配置阵法，可以获得阵法经验值的，当然读取阵法书也是可以获得大量的阵法经验。" });
        tep_10333.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解" });

        tep_10333.doneBtn = "完成";
        tep_10333.notDoneBtn = "未完成";
        tep_10333.doOthers = "选择做别的";
        dicTask.Add(tep_10333.taskId.ToString(), tep_10333);

        ldbDefine.TASKNPC_SAY tep_10336 = new ldbDefine.TASKNPC_SAY();
        tep_10336.taskId = 10336;                                                                    //任务ID
        tep_10336.npcId = 20502;                                                                                //npcID
        // Three done lines: two from 20502 in a row, then the player.
        tep_10336.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "阵法每个位置都有不同的加成，记得灵活运用阵法使战斗发挥最大效果。" });
        tep_10336.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "顺便你去羽碑消灭一下小蜘蛛。" });
        tep_10336.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解" });

        tep_10336.doneBtn = "完成";
        tep_10336.notDoneBtn = "未完成";
        tep_10336.doOthers = "选择做别的";
        dicTask.Add(tep_10336.taskId.ToString(), tep_10336);

        ldbDefine.TASKNPC_SAY tep_10338 = new ldbDefine.TASKNPC_SAY();
        tep_10338.taskId = 10338;                                                                    //任务ID
        tep_10338.npcId = 20502;                                                                                //npcID
        // Two done lines, 20502 and then the player.
        tep_10338.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "现在没什么事情了，你去黎武城看看有没有人有什么事吧。" });
        tep_10338.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解" });

        tep_10338.doneBtn = "完成";
        tep_10338.notDoneBtn = "未完成";
        tep_10338.doOthers = "选择做别的";
        dicTask.Add(tep_10338.taskId.ToString(), tep_10338);

        ldbDefine.TASKNPC_SAY tep_10339 = new ldbDefine.TASKNPC_SAY();
        tep_10339.taskId = 10339;                                                                    //任务ID
        tep_10339.npcId = 20513;                                                                                //npcID
        // Two done lines, 20513 and then the player. The level in the text is literal.
        tep_10339.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20513, npcSay = "穿一套30级装备给我看看吧。" });
        tep_10339.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解" });

        tep_10339.doneBtn = "完成";
        tep_10339.notDoneBtn = "未完成";
        tep_10339.doOthers = "选择做别的";
        dicTask.Add(tep_10339.taskId.ToString(), tep_10339);

        ldbDefine.TASKNPC_SAY tep_10341 = new ldbDefine.TASKNPC_SAY();
        tep_10341.taskId = 10341;                                                                    //任务ID
        tep_10341.npcId = 20513;                                                                                //npcID
        // The player opens, so the three done lines go -1, 20513, -1, and the not-done list is
        // empty.
        tep_10341.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "我把羽碑的蝎子打死了。" });
        tep_10341.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20513, npcSay = "不信，不信，就不信。" });
        tep_10341.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解，那就给你看看它的毒做的毒瓶。" });


        tep_10341.doneBtn = "完成";
        tep_10341.notDoneBtn = "未完成";
        tep_10341.doOthers = "选择做别的";
        dicTask.Add(tep_10341.taskId.ToString(), tep_10341);

        ldbDefine.TASKNPC_SAY tep_10342 = new ldbDefine.TASKNPC_SAY();
        tep_10342.taskId = 10342;                                                                    //任务ID
        tep_10342.npcId = 20513;                                                                                //npcID
        // One 20513 line while open. Once done, the lines go -1, 20513, -1.
        tep_10342.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20513, npcSay = "你说你打死了，那蝎子的东西呢。" });
        tep_10342.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "你看" });
        tep_10342.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20513, npcSay = "哎妈呀，厉害了。" });
        tep_10342.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "我再给你弄死个羽碑大boss梼杌的断角看看。" });


        tep_10342.doneBtn = "完成";
        tep_10342.notDoneBtn = "未完成";
        tep_10342.doOthers = "选择做别的";
        dicTask.Add(tep_10342.taskId.ToString(), tep_10342);

        ldbDefine.TASKNPC_SAY tep_10344 = new ldbDefine.TASKNPC_SAY();
        tep_10344.taskId = 10344;                                                                    //任务ID
        tep_10344.npcId = 20513;                                                                                //npcID
        // One 20513 line while open. The two done lines are the same as the first two in 10342,
        // but they are separate strings.
        tep_10344.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20513, npcSay = "你说你打死了，那梼杌的东西呢。" });
        tep_10344.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "你看" });
        tep_10344.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20513, npcSay = "哎妈呀，厉害了。" });
        tep_10344.doneBtn = "完成";
        tep_10344.notDoneBtn = "未完成";
        tep_10344.doOthers = "选择做别的";
        dicTask.Add(tep_10344.taskId.ToString(), tep_10344);

        ldbDefine.TASKNPC_SAY tep_10345 = new ldbDefine.TASKNPC_SAY();
        tep_10345.taskId = 10345;                                                                    //任务ID
        tep_10345.npcId = 20502;                                                                                //npcID
        // Two done lines, 20502 and then the player. The count in the text is literal.
        tep_10345.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "少侠你回来了，你得宠物战斗场次还不是很多，达到200场了再来找我吧。" });
        tep_10345.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解" });

        tep_10345.doneBtn = "完成";
        tep_10345.notDoneBtn = "未完成";
        tep_10345.doOthers = "选择做别的";
        dicTask.Add(tep_10345.taskId.ToString(), tep_10345);

        ldbDefine.TASKNPC_SAY tep_10346 = new ldbDefine.TASKNPC_SAY();
        tep_10346.taskId = 10346;                                                                    //任务ID
        tep_10346.npcId = 20502;                                                                                //npcID
        // One 20502 line while open. Once done, the player speaks first and 20502 closes with the
        // end-of-chapter line.
        tep_10346.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "你得宠物战斗场次还不够200场哦" });
        tep_10346.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "午初你看我的宠物出战已经200场了。" });
        tep_10346.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "不愧是少侠，第四章剧情结束。" });

        tep_10346.doneBtn = "完成";
        tep_10346.notDoneBtn = "未完成";
        tep_10346.doOthers = "选择做别的";
        dicTask.Add(tep_10346.taskId.ToString(), tep_10346);

        ldbDefine.TASKNPC_SAY tep_10401 = new ldbDefine.TASKNPC_SAY();
        tep_10401.taskId = 10401;                                                                    //任务ID
        tep_10401.npcId = 20502;                                                                                //npcID
        // Two done lines, 20502 and then the player, with no not-done line.
        tep_10401.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "我这有点多余的武学残页可以给你，你先帮我做点事,先去帮我弄2个妖气弥漫之心" });
        tep_10401.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解" });
        
        tep_10401.doneBtn = "完成";
        tep_10401.notDoneBtn = "未完成";
        tep_10401.doOthers = "选择做别的";
        dicTask.Add(tep_10401.taskId.ToString(), tep_10401);

        ldbDefine.TASKNPC_SAY tep_10402 = new ldbDefine.TASKNPC_SAY();
        tep_10402.taskId = 10402;                                                                    //任务ID
        tep_10402.npcId = 20502;                                                                                //npcID
        // One 20502 line while open, then 20502 and the player once done.
        tep_10402.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "我的2个妖气弥漫之心呢？" });
        tep_10402.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "感谢，再帮我收集1个仙兽皮革" });
        tep_10402.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解" });

        tep_10402.doneBtn = "完成";
        tep_10402.notDoneBtn = "未完成";
        tep_10402.doOthers = "选择做别的";
        dicTask.Add(tep_10402.taskId.ToString(), tep_10402);

        ldbDefine.TASKNPC_SAY tep_10403 = new ldbDefine.TASKNPC_SAY();
        tep_10403.taskId = 10403;                                                                    //任务ID
        tep_10403.npcId = 20502;                                                                                //npcID
        // One 20502 line while open, then 20502 and the player once done.
        tep_10403.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "我的仙兽皮革呢？" });

        tep_10403.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "感谢，再帮我弄一双30级鞋子" });
        tep_10403.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解" });

        tep_10403.doneBtn = "完成";
        tep_10403.notDoneBtn = "未完成";
        tep_10403.doOthers = "选择做别的";
        dicTask.Add(tep_10403.taskId.ToString(), tep_10403);

        ldbDefine.TASKNPC_SAY tep_10404 = new ldbDefine.TASKNPC_SAY();
        tep_10404.taskId = 10404;                                                                    //任务ID
        tep_10404.npcId = 20502;                                                                                //npcID
        // One 20502 line while open, then 20502 and the player once done.
        tep_10404.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "我的30级鞋子呢？" });

        tep_10404.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "感谢，给你武学残卷" });
        tep_10404.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解" });

        tep_10404.doneBtn = "完成";
        tep_10404.notDoneBtn = "未完成";
        tep_10404.doOthers = "选择做别的";
        dicTask.Add(tep_10404.taskId.ToString(), tep_10404);

        ldbDefine.TASKNPC_SAY tep_10405 = new ldbDefine.TASKNPC_SAY();
        tep_10405.taskId = 10405;                                                                    //任务ID
        tep_10405.npcId = 20502;                                                                                //npcID
        // Two done lines, 20502 and then the player.
        tep_10405.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "看你帮我那么多忙，再送你个40鞋子打造卷.你快点整理点装备，问问小二，后面的路还很长呢" });
        tep_10405.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解" });

        tep_10405.doneBtn = "完成";
        tep_10405.notDoneBtn = "未完成";
        tep_10405.doOthers = "选择做别的";
        dicTask.Add(tep_10405.taskId.ToString(), tep_10405);

        ldbDefine.TASKNPC_SAY tep_10406 = new ldbDefine.TASKNPC_SAY();
        tep_10406.taskId = 10406;                                                                    //任务ID
        tep_10406.npcId = 20515;                                                                                //npcID
        // The entry's NPC is 20515, but the player opens, so the lines go -1, 20515, -1.
        tep_10406.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "哪里可以弄到打造卷。想提升下实力" });
        tep_10406.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20515, npcSay = "暖玉那很多寄卖的可以购买" });
        tep_10406.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解" });

        tep_10406.doneBtn = "完成";
        tep_10406.notDoneBtn = "未完成";
        tep_10406.doOthers = "选择做别的";
        dicTask.Add(tep_10406.taskId.ToString(), tep_10406);

        ldbDefine.TASKNPC_SAY tep_10407 = new ldbDefine.TASKNPC_SAY();
        tep_10407.taskId = 10407;                                                                    //任务ID
        tep_10407.npcId = 20514;                                                                                //npcID
        // The entry's NPC is 20514. Five done lines alternate, starting and ending with the
        // player, three player lines and two NPC lines.
        tep_10407.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "可以便宜么" });
        tep_10407.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20514, npcSay = "不能，都是客人标的价格。" });
        tep_10407.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "需要40衣服打造卷" });
        tep_10407.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20514, npcSay = "帮我合成仙兽皮革可以送你" });
        tep_10407.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解" });

        tep_10407.doneBtn = "完成";
        tep_10407.notDoneBtn = "未完成";
        tep_10407.doOthers = "选择做别的";
        dicTask.Add(tep_10407.taskId.ToString(), tep_10407);

        ldbDefine.TASKNPC_SAY tep_10408 = new ldbDefine.TASKNPC_SAY();
        tep_10408.taskId = 10408;                                                                    //任务ID
        tep_10408.npcId = 20514;                                                                                //npcID
        // One 20514 line while open, then 20514 and the player once done.
        tep_10408.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20514, npcSay = "我的仙兽皮革呢？" });

        tep_10408.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20514, npcSay = "感谢，给你打造券" });
        tep_10408.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解" });

        tep_10408.doneBtn = "完成";
        tep_10408.notDoneBtn = "未完成";
        tep_10408.doOthers = "选择做别的";
        dicTask.Add(tep_10408.taskId.ToString(), tep_10408);

        ldbDefine.TASKNPC_SAY tep_10409 = new ldbDefine.TASKNPC_SAY();
        tep_10409.taskId = 10409;                                                                    //任务ID
        tep_10409.npcId = 20514;                                                                                //npcID
        // Two done lines, 20514 and then the player. The price is only text.
        tep_10409.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20514, npcSay = "还有腰带的，那个是客人卖的，便宜点给你。30000要不" });
        tep_10409.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解" });

        tep_10409.doneBtn = "完成";
        tep_10409.notDoneBtn = "未完成";
        tep_10409.doOthers = "选择做别的";
        dicTask.Add(tep_10409.taskId.ToString(), tep_10409);

        ldbDefine.TASKNPC_SAY tep_10410 = new ldbDefine.TASKNPC_SAY();
        tep_10410.taskId = 10410;                                                                    //任务ID
        tep_10410.npcId = 20514;                                                                                //npcID
        // Two done lines, 20514 and then the player, with no not-done line.
        tep_10410.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20514, npcSay = "30000购买40腰带打造卷,没钱的话就说没钱还像要腰带吗？购买后自己说，这人地方也不便宜，问问别人吧" });
        tep_10410.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解" });

        tep_10410.doneBtn = "完成";
        tep_10410.notDoneBtn = "未完成";
        tep_10410.doOthers = "选择做别的";
        dicTask.Add(tep_10410.taskId.ToString(), tep_10410);

        ldbDefine.TASKNPC_SAY tep_10411 = new ldbDefine.TASKNPC_SAY();
        tep_10411.taskId = 10411;                                                                    //任务ID
        tep_10411.npcId = 20513;                                                                                //npcID
        // Three done lines: two from 20513 in a row, then the player.
        tep_10411.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20513, npcSay = "要帽子？40级的打造卷？有是有，能不能帮个忙,收集一个30级品质+20的帽子给他子" });
        tep_10411.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20513, npcSay = "感谢，给你武学残卷" });
        tep_10411.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解" });

        tep_10411.doneBtn = "完成";
        tep_10411.notDoneBtn = "未完成";
        tep_10411.doOthers = "选择做别的";
        dicTask.Add(tep_10411.taskId.ToString(), tep_10411);

        ldbDefine.TASKNPC_SAY tep_10412 = new ldbDefine.TASKNPC_SAY();
        tep_10412.taskId = 10412;                                                                    //任务ID
        tep_10412.npcId = 20513;                                                                                //npcID
        // One 20513 line while open, then 20513 and the player once done.
        tep_10412.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20513, npcSay = "我的30级品质+20的帽子呢？" });

        tep_10412.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20513, npcSay = "感谢，给你打造券，你可以问问铁匠有没有40级武器打造券。" });
        tep_10412.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解" });

        tep_10412.doneBtn = "完成";
        tep_10412.notDoneBtn = "未完成";
        tep_10412.doOthers = "选择做别的";
        dicTask.Add(tep_10412.taskId.ToString(), tep_10412);

        ldbDefine.TASKNPC_SAY tep_10413 = new ldbDefine.TASKNPC_SAY();
        tep_10413.taskId = 10413;                                                                    //任务ID
        tep_10413.npcId = 20511;                                                                                //npcID
        // Two done lines, 20511 and then the player.
        tep_10413.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20511, npcSay = "想要40级打造券？可以的先把你的30级武器品质提升到30，然后你想要打造40级武器传承就来找我。" });
        tep_10413.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解" });

        tep_10413.doneBtn = "完成";
        tep_10413.notDoneBtn = "未完成";
        tep_10413.doOthers = "选择做别的";
        dicTask.Add(tep_10413.taskId.ToString(), tep_10413);

        ldbDefine.TASKNPC_SAY tep_10414 = new ldbDefine.TASKNPC_SAY();
        tep_10414.taskId = 10414;                                                                    //任务ID
        tep_10414.npcId = 20511;                                                                                //npcID
        // One 20511 line while open, then 20511 and the player once done.
        tep_10414.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20511, npcSay = "你这拿的不是品质提升到30级的武器啊" });

        tep_10414.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20511, npcSay = "不错，给你40级武器打造券" });
        tep_10414.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解" });

        tep_10414.doneBtn = "完成";
        tep_10414.notDoneBtn = "未完成";
        tep_10414.doOthers = "选择做别的";
        dicTask.Add(tep_10414.taskId.ToString(), tep_10414);

        ldbDefine.TASKNPC_SAY tep_10416 = new ldbDefine.TASKNPC_SAY();
        tep_10416.taskId = 10416;                                                                    //任务ID
        tep_10416.npcId = 20502;                                                                                //npcID
        // Two done lines, 20502 and then the player.
        tep_10416.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "40级了，穿一套40级装备试试吧。" });
        tep_10416.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解" });

        tep_10416.doneBtn = "完成";
        tep_10416.notDoneBtn = "未完成";
        tep_10416.doOthers = "选择做别的";
        dicTask.Add(tep_10416.taskId.ToString(), tep_10416);

        ldbDefine.TASKNPC_SAY tep_10417 = new ldbDefine.TASKNPC_SAY();
        tep_10417.taskId = 10417;                                                                    //任务ID
        tep_10417.npcId = 20502;                                                                                //npcID
        // Two done lines, 20502 and then the player, with nothing for the open state.
        tep_10417.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "该去狩猎毅国的兔子了" });
        tep_10417.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解" });

        tep_10417.doneBtn = "完成";
        tep_10417.notDoneBtn = "未完成";
        tep_10417.doOthers = "选择做别的";
        dicTask.Add(tep_10417.taskId.ToString(), tep_10417);

        ldbDefine.TASKNPC_SAY tep_10419 = new ldbDefine.TASKNPC_SAY();
        tep_10419.taskId = 10419;                                                                    //任务ID
        tep_10419.npcId = 20502;                                                                                //npcID
        // Two done lines, 20502 and then the player. The count is literal.
        tep_10419.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "该去毅国收集3个月光灯笼了。" });
        tep_10419.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解" });

        tep_10419.doneBtn = "完成";
        tep_10419.notDoneBtn = "未完成";
        tep_10419.doOthers = "选择做别的";
        dicTask.Add(tep_10419.taskId.ToString(), tep_10419);

        ldbDefine.TASKNPC_SAY tep_10420 = new ldbDefine.TASKNPC_SAY();
        tep_10420.taskId = 10420;                                                                    //任务ID
        tep_10420.npcId = 20502;                                                                                //npcID
        // One 20502 line while open, then 20502 and the player once done.
        tep_10420.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "我的3个月光灯笼收集好了吗。" });
        tep_10420.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "再打杨静之前，你需要了解下其他更多技能.在梦境挑战你自己" });
        tep_10420.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解" });

        tep_10420.doneBtn = "完成";
        tep_10420.notDoneBtn = "未完成";
        tep_10420.doOthers = "选择做别的";
        dicTask.Add(tep_10420.taskId.ToString(), tep_10420);

        ldbDefine.TASKNPC_SAY tep_10421 = new ldbDefine.TASKNPC_SAY();
        tep_10421.taskId = 10421;                                                                    //任务ID
        tep_10421.npcId = 20001;                                                                                //npcID
        // 10421 to 10424 use entry npcIds 20001 to 20004. Each has one NPC line and one player
        // line in lsDoneSay, and each keeps notDoneBtn "未完成", so none of them gets the "开战"
        // caption.
        tep_10421.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20001, npcSay = "挑战我绝剑" });
        tep_10421.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解" });
        tep_10421.doneBtn = "完成";
        tep_10421.notDoneBtn = "未完成";
        tep_10421.doOthers = "选择做别的";
        dicTask.Add(tep_10421.taskId.ToString(), tep_10421);

        ldbDefine.TASKNPC_SAY tep_10422 = new ldbDefine.TASKNPC_SAY();
        tep_10422.taskId = 10422;                                                                    //任务ID
        tep_10422.npcId = 20002;                                                                                //npcID
        // The same two-line shape as 10421, with 20002 as both the entry's NPC and the speaker.
        tep_10422.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20002, npcSay = "挑战我翻云" });
        tep_10422.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解" });
        tep_10422.doneBtn = "完成";
        tep_10422.notDoneBtn = "未完成";
        tep_10422.doOthers = "选择做别的";
        dicTask.Add(tep_10422.taskId.ToString(), tep_10422);

        ldbDefine.TASKNPC_SAY tep_10423 = new ldbDefine.TASKNPC_SAY();
        tep_10423.taskId = 10423;                                                                    //任务ID
        tep_10423.npcId = 20003;                                                                                //npcID
        // The same shape again, with 20003.
        tep_10423.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20003, npcSay = "挑战我师容" });
        tep_10423.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解" });
        tep_10423.doneBtn = "完成";
        tep_10423.notDoneBtn = "未完成";
        tep_10423.doOthers = "选择做别的";
        dicTask.Add(tep_10423.taskId.ToString(), tep_10423);

        ldbDefine.TASKNPC_SAY tep_10424 = new ldbDefine.TASKNPC_SAY();
        tep_10424.taskId = 10424;                                                                    //任务ID
        tep_10424.npcId = 20004;                                                                                //npcID
        // The same shape again, with 20004.
        tep_10424.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20004, npcSay = "挑战我玉火" });
        tep_10424.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解" });
        tep_10424.doneBtn = "完成";
        tep_10424.notDoneBtn = "未完成";
        tep_10424.doOthers = "选择做别的";
        dicTask.Add(tep_10424.taskId.ToString(), tep_10424);

        ldbDefine.TASKNPC_SAY tep_10425 = new ldbDefine.TASKNPC_SAY();
        tep_10425.taskId = 10425;                                                                    //任务ID
        tep_10425.npcId = 20502;                                                                                //npcID
        // Two done lines, 20502 and then the player. 10428 and 10431 copy this NPC line.
        tep_10425.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "很厉害了去打杨靖吧" });
        tep_10425.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解" });
        tep_10425.doneBtn = "完成";
        tep_10425.notDoneBtn = "未完成";
        tep_10425.doOthers = "选择做别的";
        dicTask.Add(tep_10425.taskId.ToString(), tep_10425);

        ldbDefine.TASKNPC_SAY tep_10427 = new ldbDefine.TASKNPC_SAY();
        tep_10427.taskId = 10427;                                                                    //任务ID
        tep_10427.npcId = 20502;                                                                                //npcID
        // Two done lines, 20502 and then the player.
        tep_10427.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "不错打败了杨靖，给我一个杨靖的靴子吧。" });
        tep_10427.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解" });

        tep_10427.doneBtn = "完成";
        tep_10427.notDoneBtn = "未完成";
        tep_10427.doOthers = "选择做别的";
        dicTask.Add(tep_10427.taskId.ToString(), tep_10427);

        ldbDefine.TASKNPC_SAY tep_10428 = new ldbDefine.TASKNPC_SAY();
        tep_10428.taskId = 10428;                                                                    //任务ID
        tep_10428.npcId = 20502;                                                                                //npcID
        tep_10428.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "收集到杨靖的靴子了么" });
        // 10428 repeats the same done line as 10425 and 10431. Lines are stored per task, so
        // editing one copy does not change the others.
        tep_10428.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "很厉害了去打杨靖吧" });
        tep_10428.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解" });

        tep_10428.doneBtn = "完成";
        tep_10428.notDoneBtn = "未完成";
        tep_10428.doOthers = "选择做别的";
        dicTask.Add(tep_10428.taskId.ToString(), tep_10428);

        ldbDefine.TASKNPC_SAY tep_10429 = new ldbDefine.TASKNPC_SAY();
        tep_10429.taskId = 10429;                                                                    //任务ID
        tep_10429.npcId = 20502;                                                                                //npcID
        // Two done lines, 20502 and then the player, with nothing for the open state.
        tep_10429.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "我是一个梦境特殊的npc，给你一本阵法书" });
        tep_10429.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解" });

        tep_10429.doneBtn = "完成";
        tep_10429.notDoneBtn = "未完成";
        tep_10429.doOthers = "选择做别的";
        dicTask.Add(tep_10429.taskId.ToString(), tep_10429);

        ldbDefine.TASKNPC_SAY tep_10430 = new ldbDefine.TASKNPC_SAY();
        tep_10430.taskId = 10430;                                                                    //任务ID
        tep_10430.npcId = 20502;                                                                                //npcID
        // Two done lines, 20502 and then the player.
        tep_10430.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "你从梦境回来了" });
        tep_10430.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解" });
        tep_10430.doneBtn = "完成";
        tep_10430.notDoneBtn = "未完成";
        tep_10430.doOthers = "选择做别的";
        dicTask.Add(tep_10430.taskId.ToString(), tep_10430);

        ldbDefine.TASKNPC_SAY tep_10431 = new ldbDefine.TASKNPC_SAY();
        tep_10431.taskId = 10431;                                                                    //任务ID
        tep_10431.npcId = 20502;                                                                                //npcID
        // Two done lines, 20502 and then the player.
        tep_10431.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "很厉害了去打杨靖吧" });
        tep_10431.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解" });

        tep_10431.doneBtn = "完成";
        tep_10431.notDoneBtn = "未完成";
        tep_10431.doOthers = "选择做别的";
        dicTask.Add(tep_10431.taskId.ToString(), tep_10431);

        ldbDefine.TASKNPC_SAY tep_10432 = new ldbDefine.TASKNPC_SAY();
        tep_10432.taskId = 10432;                                                                    //任务ID
        tep_10432.npcId = 20502;                                                                                //npcID
        // Here the player speaks the end-of-chapter line after one 20502 line.
        tep_10432.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "厉害了我的哥都打到这里了。" });
        tep_10432.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "第五章剧情结束" });
        tep_10432.doneBtn = "完成";
        tep_10432.notDoneBtn = "未完成";
        tep_10432.doOthers = "选择做别的";
        dicTask.Add(tep_10432.taskId.ToString(), tep_10432);

        ldbDefine.TASKNPC_SAY tep_10501 = new ldbDefine.TASKNPC_SAY();
        tep_10501.taskId = 10501;                                                                    //任务ID
        tep_10501.npcId = 20502;                                                                                //npcID
        // The tasks from 10501 on mostly carry their NPC's speech in lsNotDoneSay and only the
        // player's reply in lsDoneSay.
        tep_10501.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "你需要两个宠物达到出战500才能继续。" });
        tep_10501.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解" });
        tep_10501.doneBtn = "完成";
        tep_10501.notDoneBtn = "未完成";
        tep_10501.doOthers = "选择做别的";
        dicTask.Add(tep_10501.taskId.ToString(), tep_10501);

        ldbDefine.TASKNPC_SAY tep_10502 = new ldbDefine.TASKNPC_SAY();
        tep_10502.taskId = 10502;                                                                    //任务ID
        tep_10502.npcId = 20502;                                                                                //npcID
        // One 20502 line while open and one player line once done, the pattern of this run.
        tep_10502.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "我的一个身体被魔化了，她很痛苦，快帮帮她。" });
        tep_10502.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "莫名其妙我去问问有钱爷爷" });
        tep_10502.doneBtn = "完成";
        tep_10502.notDoneBtn = "未完成";
        tep_10502.doOthers = "选择做别的";
        dicTask.Add(tep_10502.taskId.ToString(), tep_10502);

        ldbDefine.TASKNPC_SAY tep_10503 = new ldbDefine.TASKNPC_SAY();
        tep_10503.taskId = 10503;                                                                    //任务ID
        tep_10503.npcId = 20501;                                                                                //npcID
        // 10503 to 10508 each belong to a different NPC, 20501, 20511, 20513, 20515, 20514 and
        // 20516 in turn, and each gives one NPC line while open and one player reply once done.
        tep_10503.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20501, npcSay = "我不知道你去问张铁匠" });
        tep_10503.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解" });
        tep_10503.doneBtn = "完成";
        tep_10503.notDoneBtn = "未完成";
        tep_10503.doOthers = "选择做别的";
        dicTask.Add(tep_10503.taskId.ToString(), tep_10503);

        ldbDefine.TASKNPC_SAY tep_10504 = new ldbDefine.TASKNPC_SAY();
        tep_10504.taskId = 10504;                                                                    //任务ID
        tep_10504.npcId = 20511;                                                                                //npcID
        tep_10504.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20511, npcSay = "我不知道你去问李大闯" });
        tep_10504.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解" });
        tep_10504.doneBtn = "完成";
        tep_10504.notDoneBtn = "未完成";
        tep_10504.doOthers = "选择做别的";
        dicTask.Add(tep_10504.taskId.ToString(), tep_10504);

        ldbDefine.TASKNPC_SAY tep_10505 = new ldbDefine.TASKNPC_SAY();
        tep_10505.taskId = 10505;                                                                    //任务ID
        tep_10505.npcId = 20513;                                                                                //npcID
        tep_10505.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20513, npcSay = "我不知道你去问店小二" });
        tep_10505.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解" });
        tep_10505.doneBtn = "完成";
        tep_10505.notDoneBtn = "未完成";
        tep_10505.doOthers = "选择做别的";
        dicTask.Add(tep_10505.taskId.ToString(), tep_10505);

        ldbDefine.TASKNPC_SAY tep_10506 = new ldbDefine.TASKNPC_SAY();
        tep_10506.taskId = 10506;                                                                    //任务ID
        tep_10506.npcId = 20515;                                                                                //npcID
        tep_10506.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20515, npcSay = "我不知道你去问暖玉" });
        tep_10506.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解" });
        tep_10506.doneBtn = "完成";
        tep_10506.notDoneBtn = "未完成";
        tep_10506.doOthers = "选择做别的";
        dicTask.Add(tep_10506.taskId.ToString(), tep_10506);

        ldbDefine.TASKNPC_SAY tep_10507 = new ldbDefine.TASKNPC_SAY();
        tep_10507.taskId = 10507;                                                                    //任务ID
        tep_10507.npcId = 20514;                                                                                //npcID
        tep_10507.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20514, npcSay = "我不知道你去问士兵" });
        tep_10507.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解" });
        tep_10507.doneBtn = "完成";
        tep_10507.notDoneBtn = "未完成";
        tep_10507.doOthers = "选择做别的";
        dicTask.Add(tep_10507.taskId.ToString(), tep_10507);

        ldbDefine.TASKNPC_SAY tep_10508 = new ldbDefine.TASKNPC_SAY();
        tep_10508.taskId = 10508;                                                                    //任务ID
        tep_10508.npcId = 20516;                                                                                //npcID
        // The last entry of that sequence uses 20516 with the same one-line-each shape.
        tep_10508.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20516, npcSay = "我知道了你得去打守郊的午初。" });
        tep_10508.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解" });
        tep_10508.doneBtn = "完成";
        tep_10508.notDoneBtn = "未完成";
        tep_10508.doOthers = "选择做别的";
        dicTask.Add(tep_10508.taskId.ToString(), tep_10508);

        ldbDefine.TASKNPC_SAY tep_10510 = new ldbDefine.TASKNPC_SAY();
        tep_10510.taskId = 10510;                                                                    //任务ID
        tep_10510.npcId = 20502;                                                                                //npcID
        // One 20502 line while open and one player line once done.
        tep_10510.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "非常感谢，他跑了，你去去消灭山海，才能彻底解决他" });
        tep_10510.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解" });
        tep_10510.doneBtn = "完成";
        tep_10510.notDoneBtn = "未完成";
        tep_10510.doOthers = "选择做别的";
        dicTask.Add(tep_10510.taskId.ToString(), tep_10510);

        ldbDefine.TASKNPC_SAY tep_10512 = new ldbDefine.TASKNPC_SAY();
        tep_10512.taskId = 10512;                                                                    //任务ID
        tep_10512.npcId = 20502;                                                                                //npcID
        // One 20502 line while open and one player line once done.
        tep_10512.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "现在安心多了，村庄视乎平静了很多.去通知下大家吧" });
        tep_10512.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解" });
        tep_10512.doneBtn = "完成";
        tep_10512.notDoneBtn = "未完成";
        tep_10512.doOthers = "选择做别的";
        dicTask.Add(tep_10512.taskId.ToString(), tep_10512);

        ldbDefine.TASKNPC_SAY tep_10513 = new ldbDefine.TASKNPC_SAY();
        tep_10513.taskId = 10513;                                                                    //任务ID
        tep_10513.npcId = 20502;                                                                                //npcID
        // One 20502 line while open and one player line once done.
        tep_10513.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "你立了大功了。" });
        tep_10513.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "了解" });
        tep_10513.doneBtn = "完成";
        tep_10513.notDoneBtn = "未完成";
        tep_10513.doOthers = "选择做别的";
        dicTask.Add(tep_10513.taskId.ToString(), tep_10513);

        ldbDefine.TASKNPC_SAY tep_10514 = new ldbDefine.TASKNPC_SAY();
        tep_10514.taskId = 10514;                                                                    //任务ID
        tep_10514.npcId = 20511;                                                                                //npcID
        // 20511 gives the open-state line and the player replies once done.
        tep_10514.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20511, npcSay = "店小二失踪了。" });
        tep_10514.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "我立马去看看" });
        tep_10514.doneBtn = "完成";
        tep_10514.notDoneBtn = "未完成";
        tep_10514.doOthers = "选择做别的";
        dicTask.Add(tep_10514.taskId.ToString(), tep_10514);

        ldbDefine.TASKNPC_SAY tep_10515 = new ldbDefine.TASKNPC_SAY();
        tep_10515.taskId = 10515;                                                                    //任务ID
        tep_10515.npcId = 20515;                                                                                //npcID
        // This entry has only a player line in lsDoneSay and nothing in lsNotDoneSay.
        tep_10515.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "小二确实不在了，问问丑婆婆" });
        tep_10515.doneBtn = "完成";
        tep_10515.notDoneBtn = "未完成";
        tep_10515.doOthers = "选择做别的";
        dicTask.Add(tep_10515.taskId.ToString(), tep_10515);

        ldbDefine.TASKNPC_SAY tep_10516 = new ldbDefine.TASKNPC_SAY();
        tep_10516.taskId = 10516;                                                                    //任务ID
        tep_10516.npcId = 20512;                                                                                //npcID
        // 10516 to 10519 go through 20512, 20514, 20513 and 20516, each with one NPC line while
        // open and the same player reply once done.
        tep_10516.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20512, npcSay = "你去问问暖玉" });
        tep_10516.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "我立马去" });
        tep_10516.doneBtn = "完成";
        tep_10516.notDoneBtn = "未完成";
        tep_10516.doOthers = "选择做别的";
        dicTask.Add(tep_10516.taskId.ToString(), tep_10516);

        ldbDefine.TASKNPC_SAY tep_10517 = new ldbDefine.TASKNPC_SAY();
        tep_10517.taskId = 10517;                                                                    //任务ID
        tep_10517.npcId = 20514;                                                                                //npcID
        tep_10517.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20514, npcSay = "你去问问李大闯。" });
        tep_10517.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "我立马去" });
        tep_10517.doneBtn = "完成";
        tep_10517.notDoneBtn = "未完成";
        tep_10517.doOthers = "选择做别的";
        dicTask.Add(tep_10517.taskId.ToString(), tep_10517);

        ldbDefine.TASKNPC_SAY tep_10518 = new ldbDefine.TASKNPC_SAY();
        tep_10518.taskId = 10518;                                                                    //任务ID
        tep_10518.npcId = 20513;                                                                                //npcID
        tep_10518.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20513, npcSay = "你去问问士兵。" });
        tep_10518.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "我立马去" });
        tep_10518.doneBtn = "完成";
        tep_10518.notDoneBtn = "未完成";
        tep_10518.doOthers = "选择做别的";
        dicTask.Add(tep_10518.taskId.ToString(), tep_10518);

        ldbDefine.TASKNPC_SAY tep_10519 = new ldbDefine.TASKNPC_SAY();
        tep_10519.taskId = 10519;                                                                    //任务ID
        tep_10519.npcId = 20516;                                                                                //npcID
        tep_10519.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20516, npcSay = "你去问问午初" });
        tep_10519.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "我立马去" });
        tep_10519.doneBtn = "完成";
        tep_10519.notDoneBtn = "未完成";
        tep_10519.doOthers = "选择做别的";
        dicTask.Add(tep_10519.taskId.ToString(), tep_10519);

        ldbDefine.TASKNPC_SAY tep_10520 = new ldbDefine.TASKNPC_SAY();
        tep_10520.taskId = 10520;                                                                    //任务ID
        tep_10520.npcId = 20502;                                                                                //npcID
        // The last entry. One 20502 line while open and one player line once done.
        tep_10520.lsNotDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = 20502, npcSay = "怪不得感觉自己不对，原来山海并没有死。我们都被他骗了。他抓走了店小二。" });
        tep_10520.lsDoneSay.Add(new UI_NPCTalk_Panel.NpcIdSay() { npcId = -1, npcSay = "我立马去看看" });
        tep_10520.doneBtn = "完成";
        tep_10520.notDoneBtn = "未完成";
        tep_10520.doOthers = "选择做别的";
        // This is the final Add, so the dictionary is complete only after this line, and any new
        // entry has to be added before the serialisation below.
        dicTask.Add(tep_10520.taskId.ToString(), tep_10520);

        // LitJson serialises the dictionary into one JSON object keyed by task id. Each value
        // holds that task's fields and line lists.
        string strJsonTask = LitJson.JsonMapper.ToJson(dicTask);
        // The text is parsed straight back into a JsonData tree because SaveJsonFile takes
        // JsonData, not a string. A value that LitJson cannot map would throw here, before the
        // file is written.
        LitJson.JsonData json = LitJson.JsonMapper.ToObject(strJsonTask);
        // The path is relative, and the file's name and location are what the reading side
        // expects. Renaming either breaks loading unless the reader changes too.
        resLoad.Instance.SaveJsonFile(json, "_LDB/taskNpcSay.json");
    }
}
